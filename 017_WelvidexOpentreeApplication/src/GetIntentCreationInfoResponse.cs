/*
 * Gathers the numberings, workflows, templates and file types offered when creating an intent; all
 * four lists start empty rather than null.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class GetIntentCreationInfoResponse
    {
        public List<NumberingDto> Numberings { get; set; } = new List<NumberingDto>();
        public List<WorkflowDto> Workflows { get; set; } = new List<WorkflowDto>();
        public List<TemplateDto> Templates { get; set; } = new List<TemplateDto>();
        public List<FileTypeDto> Filetypes { get; set; } = new List<FileTypeDto>();
    }
}
