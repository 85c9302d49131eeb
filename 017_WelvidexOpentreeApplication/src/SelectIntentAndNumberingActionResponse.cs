using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// An intent for importing documents, with the stages imported documents may move to and the
    /// file types that may be imported.
    /// </summary>
    public class DocumentImportIntent
    {
        /// <summary>
        /// The unique ID of the Import Intent
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The Name of the Import Intent
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A collection of <see cref="CreationTargetStage" />, which determines the allowed Workflow Transitions
        /// for documents created with this Intent.
        /// </summary>
        public List<CreationTargetStage> TargetStages { get; set; } = new List<CreationTargetStage>();

        /// <summary>
        /// A collection of <see cref="DocumentCreationFiletype" />, which determines the Filetypes which are
        /// Allowed to be Imported
        /// </summary>
        public List<DocumentCreationFiletype> Filetypes { get; set; } = new List<DocumentCreationFiletype>();
    }

    /// <summary>
    /// An intent for creating documents from templates, with the allowed target stages and
    /// templates.
    /// </summary>
    public class DocumentCreationIntent
    {
        /// <summary>
        /// The unique ID of the Creation Intent
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// The Name of the Creation Intent
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A collection of <see cref="CreationTargetStage" />, which determines the allowed Workflow Transitions
        /// for documents created with this Intent.
        /// </summary>
        public List<CreationTargetStage> TargetStages { get; set; } = new List<CreationTargetStage>();

        /// <summary>
        /// A collection of <see cref="DocumentCreationTemplate" /> items, which are the Templates which may be
        /// used to Create documents with this Intent.
        /// </summary>
        public List<DocumentCreationTemplate> Templates { get; set; } = new List<DocumentCreationTemplate>();
    }

    /// <summary>
    /// The choices made while creating a document. Only one of ImportFiletype and Template applies,
    /// depending on how the document is created.
    /// </summary>
    public class DocumentCreationInfo
    {
        /// <summary>
        /// The Id of the selected Intent
        /// </summary>
        public long IntentId { get; set; }

        /// <summary>
        /// The Name of the selected Intent
        /// </summary>
        public string IntentName { get; set; }

        /// <summary>
        /// The Id of the selected Numbering System
        /// </summary>
        public long NumberingSystemId { get; set; }

        /// <summary>
        /// The Name of the selected Numbering System
        /// </summary>
        public string NumberingSystemName { get; set; }

        /// <summary>
        /// Workflow the new document enters.
        /// </summary>
        public Guid WorkflowId { get; set; }

        public string WorkflowName { get; set; }

        /// <summary>
        /// If creating via Import, the selected Filetype
        /// </summary>
        public DocumentCreationFiletype ImportFiletype { get; set; }

        /// <summary>
        /// If creating via Physical Template, then the selected Template
        /// </summary>
        public DocumentCreationTemplate Template { get; set; }
    }

    /// <summary>
    /// A template that may be used with a creation intent.
    /// </summary>
    public class DocumentCreationTemplate
    {
        /// <summary>
        /// The Id of the Template
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// The Id of the Filetype which is applicable for this Template
        /// </summary>
        public long FiletypeId { get; set; }

        /// <summary>
        /// The Name of the Template, which can vary depending on platform configuration.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// A file type offered for import. Equality and hashing use only Id, so entries with the same
    /// Id count as equal even if their names or extensions differ.
    /// </summary>
    public class DocumentCreationFiletype
    {
        /// <summary>
        /// The Id of the Filetype
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// The Name of the Filetype
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// A Collection of Extensions which participate in the Filetype
        /// </summary>
        public List<string> Extensions { get; set; }

        /// <summary>
        /// Returns false for null or for any other type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DocumentCreationFiletype other))
            {
                return false;
            }

            return this.Id == other.Id;
        }

        public override int GetHashCode()
        {
            return this.Id.GetHashCode();
        }
    }

    /// <summary>
    /// A workflow action and the stage a new document moves to through it.
    /// </summary>
    public class CreationTargetStage
    {
        /// <summary>
        /// The Id of the Workflow Action
        /// </summary>
        public Guid ActionId { get; set; }

        /// <summary>
        /// The Name of the Stage to which a document will be moved
        /// </summary>
        public string StageName { get; set; }
    }

    /// <summary>
    /// Transfer form of CreationTargetStage. There is no public constructor; it is built only from
    /// a CreationTargetStage inside this assembly.
    /// </summary>
    public class DocumentCreationTargetStageDto
    {
        /// <summary>
        /// The Id of the Workflow Action
        /// </summary>
        public Guid ActionId { get; set; }

        /// <summary>
        /// The Name of the Stage to which a document will be moved
        /// </summary>
        public string StageName { get; set; }

        /// <summary>
        /// A null targetStage throws NullReferenceException on the first read.
        /// </summary>
        internal DocumentCreationTargetStageDto(CreationTargetStage targetStage)
        {
            this.ActionId = targetStage.ActionId;
            this.StageName = targetStage.StageName;
        }
    }

    #region "CreationInfo" DTOs

    /// <summary>
    /// Request to import a document from an add-in with a chosen intent, intent tree node and
    /// keywords.
    /// </summary>
    public class ImportAddInDocumentRequest
    {
        public long IntentId { get; set; }

        public long IntentTreeNodeId { get; set; }

        public List<SelectedKeywordDto> Keywords { get; set; } =
            new List<SelectedKeywordDto>();
    }

    #endregion
}
