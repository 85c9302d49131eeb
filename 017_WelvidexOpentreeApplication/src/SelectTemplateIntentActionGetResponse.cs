/*
 * Returns an intent tree for choosing a template: each DocumentTemplateIntentDto holds child
 * intents and templates, and each template records its intent tree node id.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectTemplateIntentActionGetResponse
    {
        public List<DocumentTemplateIntentDto> IntentTree { get; set; }
    }

    public class DocumentTemplateIntentDto
    {
        public long Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Unlike DocumentCopyIntentDto, these child lists have no default and may be null.
        /// </summary>
        public List<DocumentTemplateIntentDto> ChildIntents { get; set; }
        public List<DocumentTemplateDto> ChildTemplates { get; set; }
    }

    public class DocumentTemplateDto
    {
        public long Id { get; set; }
        public long IntentTreeNodeId { get; set; }
        public string Name { get; set; }
    }

}
