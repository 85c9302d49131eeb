/*
 * Breadcrumb segment contract for a folder node. The segment shows child nodes in a popup, tracks
 * the selected child and exposes a GoToPath command.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using ICommand = System.Windows.Input.ICommand;
    public interface IBreadcrumbViewModel : IViewModel
    {
        /// <summary>
        /// The popup can be opened and closed either by setting TogglePopup or through
        /// TogglePopupCommand.
        /// </summary>
        bool TogglePopup { get; set; }

        ITreeNodeViewModel FolderNode { get; }

        bool HasSubFolders { get; }

        ObservableCollection<ITreeNodeViewModel> ChildrenNodes { get; }

        ITreeNodeViewModel SelectedChildNode { get; set; }

        ICommand GoToPath { get; }

        ICommand TogglePopupCommand { get; set; }
    }


    /// <summary>
    /// This attribute gives no scope argument, unlike the PerCall bundles elsewhere. Path
    /// navigation runs through an owned GotoPathUow produced per call.
    /// </summary>
    [IocAggregateService]
    interface IBreadcrumbViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GotoPathUowInput, Owned<IGotoPathUow>> GotoPathUow { get; set; }
    }
}
