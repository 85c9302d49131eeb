/*
 * Returns a folder's intents split into template intents and import intents, both lists starting
 * empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class GetFolderIntentsResponse
    {
        public List<DocumentTemplateIntentDto> TemplateIntents { get; set; } = new List<DocumentTemplateIntentDto>();

        public List<DocumentImportIntentDto> ImportIntents { get; set; } = new List<DocumentImportIntentDto>();
    }
}
