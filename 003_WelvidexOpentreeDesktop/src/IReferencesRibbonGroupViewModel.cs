using System.Collections.ObjectModel;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Ribbon group of the documents that the selected document references.
    /// </summary>
    public interface IReferencesRibbonGroupViewModel : IRibbonGroupViewModel
    {
        ObservableCollection<DocumentReferenceDto> References { get; set; }

        DocumentReferenceDto SelectedReference { get; set; }

        ICommand Detach { get; }

        ICommand LocateDocument { get; }
    }
}
