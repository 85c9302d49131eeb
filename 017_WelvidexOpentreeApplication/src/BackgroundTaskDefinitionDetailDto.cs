/*
 * Settings for background tasks: a default document type plus a mapping from keyword value ids to
 * document types.
 */
using System.Collections.Generic;
using Welvidex.Opentree.Application.Common;

namespace Welvidex.Opentree.Application
{
    public class BackgroundTaskDefinitionDetailDto : TaskDefinitionDetailDto
    {
        public BackgroundTaskDocumentType DefaultDocumentType { get; set; }
        public long DocumentTypeKeywordId { get; set; }
        /// <summary>
        /// The mapping starts as an empty dictionary, so entries can be added without a null check.
        /// </summary>
        public Dictionary<long, BackgroundTaskDocumentType> DocumentTypeKeywordValues { get; set; } = new Dictionary<long, BackgroundTaskDocumentType>();
    }
}
