/*
 * Contract for view models shown in a side panel, each carrying a panel identifier and an
 * ownership kind.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System.ComponentModel;

namespace Welvidex.Opentree.Desktop.ExplorerControl.SidePanel
{
    public interface IDisplayInSidePanelViewModel : IViewModel, INotifyPropertyChanged
    {
        ISidePanelIdentifier PanelIdentifier { get; }

        SidePanelOwnership Ownership { get; }

    }

    /// <summary>
    /// The values 1 and 2 are distinct bits, so OR-ing them gives 3, which has no named member.
    /// </summary>
    public enum SidePanelOwnership
    {
        SidePanel = 1 << 0,
        Application = 1 << 1    
    }
}
