using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Files being imported and the tree of intents they can be assigned to.
    /// </summary>
    public class SelectImportIntentsActionGetResponse
    {
        public List<DocumentImportFileDto> ImportFiles { get; set; }

        public List<DocumentImportIntentDto> IntentTree { get; set; }
    }

    /// <summary>
    /// A staged file awaiting an intent choice.
    /// </summary>
    public class DocumentImportFileDto
    {
        /// <summary>
        /// The file ID for the document being imported
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// The name of the file for the document being imported
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// A node in the import intent tree. ChildIntents has no initializer and may be null for a
    /// leaf, unlike Filetypes and TargetStages, which start empty.
    /// </summary>
    public class DocumentImportIntentDto
    {
        /// <summary>
        /// The unique identifier of the Individual Intent
        /// </summary>
        public long Id { get; set; }

        public string Name { get; set; }

        public List<DocumentFiletypeDto> Filetypes { get; set; } =
            new List<DocumentFiletypeDto>();

        public List<DocumentImportIntentDto> ChildIntents { get; set; }

        public List<DocumentCreationTargetStageDto> TargetStages { get; set; } =
            new List<DocumentCreationTargetStageDto>();
    }

    /// <summary>
    /// The intent, tree node and file type chosen for one staged file, keyed by FileId.
    /// </summary>
    public class SelectedIntentDto
    {
        public Guid FileId { get; set; }

        public long IntentTreeNodeId { get; set; }

        public long IntentId { get; set; }

        public long FileTypeId { get; set; }
    }

    /// <summary>
    /// The intent choices made for each staged file.
    /// </summary>
    public class SelectImportIntentsActionPostRequest
    {
        public List<SelectedIntentDto> SelectedIntents { get; set; }
    }
}
