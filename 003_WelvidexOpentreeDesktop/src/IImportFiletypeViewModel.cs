/*
 * A tree node view model for an import file type, adding a read-only IntentTreeNodeId.
 */
using System.ComponentModel;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IImportFiletypeViewModel : ITreeNodeViewModel, IViewModel, INotifyPropertyChanged
    {
        long IntentTreeNodeId { get; }
    }
}
