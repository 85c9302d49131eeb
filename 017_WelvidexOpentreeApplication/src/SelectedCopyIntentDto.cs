/*
 * One chosen copy target: a file Guid plus intent tree node, intent, file type and template ids.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public class SelectedCopyIntentDto
    {
        public Guid FileId { get; set; }
        public long IntentTreeNodeId { get; set; }

        public long IntentId { get; set; }

        public long FileTypeId { get; set; }

        public long TemplateId { get; set; }
    }
}
