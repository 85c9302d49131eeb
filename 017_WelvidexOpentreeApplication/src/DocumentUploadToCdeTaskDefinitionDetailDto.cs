/*
 * Upload task detail that adds a task name, a CDE identifier keyword id and a map from keyword
 * values to operation names, on top of the background task settings.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class DocumentUploadToCdeTaskDefinitionDetailDto : BackgroundTaskDefinitionDetailDto
    {
        public string TaskName { get; set; }
        public long CDEIdentifierKeywordId { get; set; }
        public Dictionary<long, string> KeywordValueBackgroundOperations { get; set; } = new Dictionary<long, string>();
    }
}
