/*
 * Bindable side-panel state: whether the panel is open and which side-panel view it currently
 * shows.
 */
using Welvidex.Opentree.Desktop.Common;
using System.ComponentModel;

namespace Welvidex.Opentree.Desktop.ExplorerControl.SidePanel
{
    public interface ISidePanelViewModel : IViewModel, INotifyPropertyChanged
    {
        bool IsOpen { get; set; }

        IDisplayInSidePanelViewModel CurrentView { get; set; }
    }
}
