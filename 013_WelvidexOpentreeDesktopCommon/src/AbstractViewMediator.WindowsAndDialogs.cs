using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using Serilog;

// ReSharper disable once CheckNamespace
namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Elements that deal with data and not display, should implement this interface.
    /// It represents the control logic within the MVVM pattern.
    /// </summary>
    public abstract partial class AbstractViewMediator : IViewMediator
    {
        /// <summary>
        /// Open windows.
        /// </summary>
        public abstract IReadOnlyDictionary<IViewModel, IView> OpenWindows { get; }

        /// <summary>
        /// Is window open.
        /// </summary>
        /// <typeparam name="TViewType"></typeparam>
        /// <returns></returns>
        public bool IsViewOpen<TViewType>() where TViewType : IViewModel
        {
            // The timed block wraps the UI check as well as the work, so the logged time covers
            // both. Every public entry point below follows this pattern: log block, then check,
            // then the Impl call.
            using (Logger.LogTimedBlock("AbstractViewMediator.IsViewOpen"))
            {
                // Runs before the Impl call so the check happens before any window is touched.
                AssertUiDependency();
                return IsViewOpenImpl<TViewType>();
            }
        }

        /// <summary>
        /// Bring the windows to the front.
        /// </summary>
        /// <typeparam name="TViewType"></typeparam>
        /// <returns></returns>
        public TViewType BringToFront<TViewType>() where TViewType : IViewModel
        {
            using (Logger.LogTimedBlock("AbstractViewMediator.BringToFront"))
            {
                AssertUiDependency();
                return BringToFrontImpl<TViewType>();
            }
        }

        /// <summary>
        /// This overload has no timed log block and no AssertUiDependency call. It moves itself
        /// onto the view model's dispatcher instead.
        /// </summary>
        public void BringToFront(IViewModel viewModel)
        {
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(viewModel));
            }

            if (viewModel.InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, so the window comes forward
                // later, not before this method returns. The re-entered call runs on the
                // dispatcher thread, where InvokeRequired should be false.
                viewModel.DispatcherProvider.BeginInvoke(() => BringToFront(viewModel));
                return;
            }
            
            BringToFrontImpl(viewModel);
        }

        /// <summary>
        /// Shows a window without a caller-chosen owner. The implementation decides ownership.
        /// </summary>
        public void ShowWindow(IView newView)
        {
            using (Logger.LogTimedBlock("AbstractViewMediator.ShowWindow(IView)"))
            {
                AssertUiDependency();
                ShowWindowImpl(newView);
            }
        }

        /// <summary>
        /// Shows a dialog window without parenting the window.
        /// </summary>
        /// <param name="newView"></param>
        /// <returns></returns>
        public bool? ShowDialog(IView newView) 
        {
            using (Logger.LogTimedBlock("AbstractViewMediator.ShowDialog(IView)"))
            {
                AssertUiDependency();
                return ShowDialogImpl(newView);
            }
        }

        /// <summary>
        /// Shows a dialog window at the suggested startup location.
        /// </summary>
        /// <param name="newView"></param>
        /// <returns></returns>
        public bool? ShowDialog(IView newView, StartupLocation startupLocation)
        {
            using (Logger.LogTimedBlock("AbstractViewMediator.ShowDialog(IView,StartupLocation)"))
            {
                AssertUiDependency();
                return ShowDialogImpl(newView, startupLocation);
            }
        }

        /// <summary>
        /// Shows a window with a parent window handle.
        /// </summary>
        /// <param name="ownerIntPtr"></param>
        /// <param name="newView"></param>
        public void ShowWindow(IntPtr ownerIntPtr, IView newView)
        {
            using (Logger.LogTimedBlock("AbstractViewMediator.ShowWindow(IntPtr, IView)"))
            {
                AssertUiDependency();
                ShowWindowImpl(ownerIntPtr, newView);
            }
        }
        

        /// <summary>
        /// Shows a window with a parent window.
        /// </summary>
        /// <param name="owningViewModel"></param>
        /// <param name="newView"></param>
        public void ShowWindow(IViewModel owningViewModel, IView newView)
        {
            using (Logger.LogTimedBlock("AbstractViewMediator.ShowWindow(IViewModel, IView)"))
            {
                AssertUiDependency();
                ShowWindowImpl(owningViewModel, newView);
            }
        }

        /// <summary>
        /// Shows a dialog window with a parent window.
        /// </summary>
        /// <param name="owningViewModel"></param>
        /// <param name="newView"></param>
        public bool? ShowDialog(IViewModel owningViewModel, IView newView)
        {
            using (Logger.LogTimedBlock("AbstractViewMediator.ShowDialog(IViewModel, IView)"))
            {
                AssertUiDependency();
                return ShowDialogImpl(owningViewModel, newView);
            }
        }

        /// <summary>
        /// Close a window.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dialogResult"></param>
        public abstract void CloseView(IViewModel data, bool? dialogResult = null);


        /// <summary>
        /// Show file dialog.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="handle"></param>
        /// <returns></returns>
        public abstract OpenFileDialogResult ShowOpenFileDialog(OpenFileDialogArgument data, IntPtr? handle = null);

        /// <summary>
        /// Shows a <see cref="System.Windows.Forms.FolderBrowserDialog"/> as a dialog to allow the user to choose a folder.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="handle"></param>
        /// <returns></returns>
        public abstract FolderBrowserDialogResult ShowFolderBrowser(FolderBrowserArgument data, IntPtr? handle = null);

        /// <summary>
        /// Checks the UI Thread to make sure the VM is allowed to pipe commands.
        /// </summary>
        protected abstract void AssertUiDependency();


        /// <summary>
        /// Is window open.
        /// </summary>
        /// <typeparam name="TViewType"></typeparam>
        /// <returns></returns>
        protected abstract bool IsViewOpenImpl<TViewType>() where TViewType : IViewModel;

        /// <summary>
        /// Bring the windows to the front.
        /// </summary>
        /// <typeparam name="TViewType"></typeparam>
        /// <returns></returns>
        protected abstract TViewType BringToFrontImpl<TViewType>() where TViewType : IViewModel;

        /// <summary>
        /// Bring the windows to the front.
        /// </summary>
        /// <returns></returns>
        protected abstract void BringToFrontImpl(IViewModel viewModel);

        /// <summary>
        /// Shows a dialog window without parenting the window.
        /// </summary>
        /// <param name="newView"></param>
        /// <returns></returns>
        protected abstract bool? ShowDialogImpl(IView newView);

        /// <summary>
        /// Shows a dialog window at the suggested startup location.
        /// </summary>
        /// <param name="newView"></param>
        /// <returns></returns>
        protected abstract bool? ShowDialogImpl(IView newView, StartupLocation startupLocation);

        /// <summary>
        /// Shows a window with no owner named by the caller.
        /// </summary>
        protected abstract void ShowWindowImpl(IView newView);

        /// <summary>
        /// Shows a window with a parent window handle.
        /// </summary>
        /// <param name="ownerIntPtr"></param>
        /// <param name="newView"></param>
        protected abstract void ShowWindowImpl(IntPtr ownerIntPtr, IView newView);

        /// <summary>
        /// Shows a window with a parent window.
        /// </summary>
        /// <param name="owningViewModel"></param>
        /// <param name="newView"></param>
        protected abstract void ShowWindowImpl(IViewModel owningViewModel, IView newView);

        /// <summary>
        /// Shows a dialog window with a parent window.
        /// </summary>
        /// <param name="owningViewModel"></param>
        /// <param name="newView"></param>
        protected abstract bool? ShowDialogImpl(IViewModel owningViewModel, IView newView);


        /// <summary>
        /// These overloads bypass the log block and UI check used by the public show methods.
        /// </summary>
        public abstract Rectangle GetWorkingArea(IViewModel viewModel);
        public abstract Rectangle GetWorkingArea(System.Drawing.Point point);
    }
}
