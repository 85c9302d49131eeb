/*
 * A context menu view model that exposes its entries as an observable collection of view models.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.ContextMenu;

namespace Welvidex.Opentree.Desktop
{
    public interface INavigationContextMenuViewModel : IViewModel, INotifyPropertyChanged, IContextMenu
    {
        ObservableCollection<IViewModel> Tasks { get; }

        /// <summary>
        /// Takes an action that closes the menu and an optional data context that defaults to null.
        /// </summary>
        Task Refresh(Action closeContextMenu, object dataContext = null);
    }
}
