/*
 * Posts the chosen template with its intent and intent tree node ids.
 */
namespace Welvidex.Opentree.Application
{
    public class SelectTemplateIntentActionPostRequest
    {
        public long IntentTreeNodeId { get; set; }
        public long IntentId { get; set; }
        public long TemplateId { get; set; }
    }
}
