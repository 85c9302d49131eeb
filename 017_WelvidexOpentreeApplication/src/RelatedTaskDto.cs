/*
 * Links a related task's Guid to an instance id and a related object id.
 */
using System;

namespace Welvidex.Opentree.Application;

public class RelatedTaskDto
{
    public long InstanceId { get; set; }
    public long RelatedObjectId { get; set; }
    public Guid RelatedTaskId { get; set; }
}
