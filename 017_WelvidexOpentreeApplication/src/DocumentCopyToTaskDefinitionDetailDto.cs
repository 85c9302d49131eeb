/*
 * Settings for a copy-to task: where the copy goes, its workflow, start stage and numbering, how
 * its versions and attached document are handled, whether and where the source progresses, and
 * publishing preferences for both copy and source.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class DocumentCopyToTaskDefinitionDetailDto : TaskDefinitionDetailDto
    {
        public string TaskName { get; set; }
        public string CopyToPath { get; set; }
        public Guid CopyToWorkflowId { get; set; }
        public Guid CopyToStartStageId { get; set; }
        public long CopyToNumberingId { get; set; }
        /// <summary>
        /// This list has no initialiser, so it is null until a caller assigns one.
        /// </summary>
        public List<CopyToRevisePreference> CopiedDocumentRevisePreferences { get; set; }
        public DocumentOnCopyToAttachedDocumentOption CopiedDocumentAttachedDocumentOption { get; set; }
        public DocumentPublishingPreferencesDto CopiedDocumentPublishingPreferences { get; set; }
        public bool ProgressSourceDocumentPostCopyTo { get; set; }
        public Guid ProgressSourceDocumentToStageId { get; set; }
        public DocumentPublishingPreferencesDto SourceDocumentPublishingPreferences { get; set; }
    }
}
