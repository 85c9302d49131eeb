/*
 * A ribbon group view model for three panes: detail, preview and task. Each pane has a command and
 * a read-only toggled flag, and Initialise is awaitable.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IPaneRibbonGroupViewModel : IRibbonGroupViewModel, IViewModel, INotifyPropertyChanged
    {
        ICommand DetailPane { get; }
        ICommand PreviewPane { get; }
        ICommand TaskPane { get; }
        bool TaskPaneToggled { get; }
        bool PreviewPaneToggled { get; }
        bool DetailPaneToggled { get; }
        Task Initialise();
    }
}
