/*
 * The contract for the main window's view model. It holds the child view models the window shows
 * and the layout state the user can change. Layout changes come back in through three commands.
 * Initialise returns a Task, so setup is awaited.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Autofac;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public interface IMainWindowViewModel : IViewModel, INotifyPropertyChanged
    {
        Guid ViewId { get; }
        IExplorerViewModel Explorer { get; }
        /// <summary>
        /// Width and height use the WPF Size type, while position is kept separately as a Left and
        /// Top tuple.
        /// </summary>
        Size WindowDimensions { get; set; }
        (double Left, double Top) WindowPosition { get; set; }
        bool IsRibbonPinned { get; set; }

        IViewModel CurrentView { get; }

        IBackgroundOperationManagerViewModel BackgroundOperationManager { get; }

        IApplicationMenuViewModel ApplicationMenu { get; }
        IHomeRibbonTabViewModel HomeTab { get; }
        IToolsRibbonTabViewModel ToolsTab { get; }
        IReferenceRibbonTabViewModel ReferenceTab { get; }

        ICommand WindowDimensionsChangedCommand { get; }
        ICommand WindowPositionChangedCommand { get; }
        ICommand RibbonPinUpdatedCommand { get; }

        Task Initialise();
    }
}
