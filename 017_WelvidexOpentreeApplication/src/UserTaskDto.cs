/*
 * Aggregates a user task: its Guid, task identity, creator and owner, creation time, child tasks
 * and failures. Both lists start null, so readers must handle null as well as empty.
 */
using System;
using System.Collections.Generic;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application;

public class UserTaskDto
{
    public Guid                    UserTaskId   { get; set; }
    public TaskIdentityDto         TaskIdentity { get; set; }
    public UserClientIdentityDto           Creator      { get; set; }
    public UserClientIdentityDto           Owner        { get; set; }
    public DateTime                CreatorDate  { get; set; }

    public List<ChildTaskDto>      ChildTasks   { get; set; }
    public List<ITaskFailure>          Failures     { get; set; }
}
