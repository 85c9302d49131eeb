/*
 * Folder document-creation task detail: how the document is created, its start stage, and
 * publishing preferences on creation.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class FolderDocumentCreationTaskDefinitionDetailDto : TaskDefinitionDetailDto
    {
        public DocumentCreationModeDto CreationMode { get; set; }
        public Guid StartStageId { get; set; }
        public DocumentPublishingPreferencesDto OnCreationPreferences { get; set; }
    }
}
