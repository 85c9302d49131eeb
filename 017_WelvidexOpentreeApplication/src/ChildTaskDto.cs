/*
 * Carries one child task's state: the instance and child it targets, its Guid, the current action
 * and its type, and whether cancelling is allowed. It has only settable properties with no
 * defaults, so strings and references start null.
 */
using System;

namespace Welvidex.Opentree.Application;

public class ChildTaskDto
{
    public long          InstanceId            { get; set; }
    public ChildType     ChildType             { get; set; }
    public long          ChildId               { get; set; }
    public string        ChildName             { get; set; }
    public string        ChildPath             { get; set; }
    public Guid          ChildTaskId           { get; set; }
    public Guid          CurrentActionId       { get; set; }
    public IActionIdentifier     CurrentActionIdentifier { get; set; }
    public ActionTypeDto CurrentActionType     { get; set; }
    public bool          CanCancel             { get; set; }
}
