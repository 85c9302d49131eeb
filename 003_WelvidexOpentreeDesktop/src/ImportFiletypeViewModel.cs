/*
 * Tree leaf for one import filetype under an intent node. It carries the filetype's own id and
 * name plus the intent tree node id that a selection sends with it.
 */
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    internal class ImportFiletypeViewModel : AbstractTreeNodeViewModel, IImportFiletypeViewModel
    {
        public long IntentTreeNodeId { get; }

        public ImportFiletypeViewModel(long intentTreeNodeId, long id, string name)
        {
            IntentTreeNodeId = intentTreeNodeId;
            Id = id;
            Name = name;
        }
    }
}
