using System;
using System.Collections.Generic;
using System.Drawing;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Opens, finds, brings forward and closes the windows of view models, and shows the file and
    /// folder pickers.
    /// </summary>
    public interface IViewMediator
    {
        IReadOnlyDictionary<IViewModel, IView> OpenWindows { get; }

        bool IsViewOpen<TViewType>() where TViewType : IViewModel;

        TViewType BringToFront<TViewType>() where TViewType : IViewModel;

        void BringToFront(IViewModel viewModel);

        void ShowWindow(IView newView);

        void ShowWindow(IntPtr ownerIntPtr, IView newView);

        void ShowWindow(IViewModel owningViewModel, IView newView);

        void ShowView(IView view);

        void ShowView(IViewModel parentViewModel, IView view);

        void ShowView(IntPtr ownerIntPtr, IView view);

        bool? ShowDialog(IView newView);

        bool? ShowDialog(IView newView, StartupLocation startupLocation);

        bool? ShowDialog(IViewModel owningViewModel, IView newView);

        bool? ShowDialog(IntPtr ownerIntPtr, IView view);

        void CloseView(IViewModel data, bool? dialogResult = null);

        OpenFileDialogResult ShowOpenFileDialog(OpenFileDialogArgument data, IntPtr? handle = null);

        FolderBrowserDialogResult ShowFolderBrowser(FolderBrowserArgument data, IntPtr? handle = null);

        Rectangle GetWorkingArea(IViewModel viewModel);

        Rectangle GetWorkingArea(Point point);
    }
}
