/*
 * Returns the copy source document and an intent tree to copy into; each DocumentCopyIntentDto
 * node lists child intents, templates, target stages and file types.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
	public class SelectCopyIntentActionGetResponse
    {
        public PasteSourceDocumentDto SourceDocument { get; set; }

		public List<DocumentCopyIntentDto> IntentTree { get; set; }
	}

	public class DocumentCopyIntentDto
	{
		public long Id { get; set; }

		public string Name { get; set; }

		/// <summary>
		/// All four child lists start empty, so leaf nodes carry empty lists rather than null.
		/// </summary>
		public List<DocumentCopyIntentDto> ChildIntents { get; set; } = new List<DocumentCopyIntentDto>();

		public List<DocumentTemplateDto> ChildTemplates { get; set; } = new List<DocumentTemplateDto>();

		public List<DocumentCreationTargetStageDto> TargetStages { get; set; } = new List<DocumentCreationTargetStageDto>();

		public List<DocumentFiletypeDto> Filetypes { get; set; } = new List<DocumentFiletypeDto>();
	}
}
