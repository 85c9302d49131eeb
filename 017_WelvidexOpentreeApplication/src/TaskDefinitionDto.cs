/*
 * A task definition: its id, the task type identifier, type-specific detail, the starting action
 * id and the subtask ids.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class TaskDefinitionDto
    {
        public Guid TaskDefinitionId { get; set; }
        public ITaskIdentifier TaskIdentifier { get; set; }
        public TaskDefinitionDetailDto Detail { get; set; }
        public Guid StartActionId { get; set; }
        public List<Guid> Subtasks { get; set; }
    }
}
