/*
 * Update-stage task detail: a task name and the target stage id.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class DocumentUpdateStageTaskDefinitionDetailDto : TaskDefinitionDetailDto
    {
        public string TaskName { get; set; }
        public Guid UpdateToStageId { get; set; }
    }
}
