/*
 * Ribbon group contract for the review workflow. It adds only a CloseCommand to the Enabled flag
 * and Header of the shared ribbon group contract.
 */
using System.ComponentModel;
using System.Windows.Input;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IReviewWorkflowRibbonGroupViewModel : IRibbonGroupViewModel, IViewModel, INotifyPropertyChanged
    {
        ICommand CloseCommand { get; }
    }
}
