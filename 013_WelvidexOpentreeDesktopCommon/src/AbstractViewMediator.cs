using System.Collections.Generic;
using System.Drawing;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <inheritdoc />
    public abstract class AbstractViewMediator : IViewMediator
    {
        /// <summary>   Gets the open windows. </summary>
        /// <value> The open windows. </value>
        public abstract IReadOnlyDictionary<IViewModel, IView> OpenWindows { get; }

        /// <summary>
        ///     Method that actually checks whether the view in question is open
        /// </summary>
        protected abstract bool IsViewOpenImpl<TViewType>() where TViewType : IViewModel;

        /// <summary>   Method that shows new view in a window. </summary>
        /// <param name="newView">  The view of the new window. </param>
        protected abstract void ShowWindowImpl(IView newView);

        /// <summary>   Method that shows new view in a dialog. </summary>
        /// <param name="newView">          The view of the new dialog. </param>
        /// <param name="startupLocation">  The startup location for the dialog </param>
        protected abstract bool? ShowDialogImpl(IView newView, StartupLocation startupLocation);

        /// <summary>   Method that shows new view in a dialog. </summary>
        /// <param name="newView">  The view of the new dialog. </param>
        protected abstract bool? ShowDialogImpl(IView newView);


        /// <summary>   Method that shows new view in a window. </summary>
        /// <param name="owningViewModel">  The view model whose view we are trying to own. </param>
        /// <param name="newView">          The view of the new window. </param>
        protected abstract void ShowWindowImpl(IViewModel owningViewModel, IView newView);

        /// <summary>   Method that shows new view in a dialog. </summary>
        /// <param name="owningViewModel">  The view model whose view we are trying to own. </param>
        /// <param name="newView">          The view of the new dialog. </param>
        protected abstract bool? ShowDialogImpl(IViewModel owningViewModel, IView newView);


        /// <summary>   Method that shows new view in a window. </summary>
        /// <param name="ownerIntPtr">  The handle of the owning window. </param>
        /// <param name="newView">      The view of the new window. </param>
        protected abstract void ShowWindowImpl(System.IntPtr ownerIntPtr, IView newView);

        /// <summary>   Method that shows new view in a dialog. </summary>
        /// <param name="ownerIntPtr">  The handle of the owning window. </param>
        /// <param name="newView">      The view of the new dialog. </param>
        protected abstract bool? ShowDialogImpl(System.IntPtr ownerIntPtr, IView newView);

        /// <inheritdoc />
        public abstract OpenFileDialogResult ShowOpenFileDialog(OpenFileDialogArgument args, System.IntPtr? handle = null);

        /// <inheritdoc />
        public abstract FolderBrowserDialogResult ShowFolderBrowser(FolderBrowserArgument args, System.IntPtr? handle = null);

        /// <inheritdoc />
        public abstract void CloseView(IViewModel viewModel, bool? dialogResult = null);

        /// <summary>   Method that brings the view of the specified view model to the front. </summary>
        /// <param name="view"> The owned view. </param>
        protected abstract void BringToFrontImpl(IViewModel view);

        /// <summary>   Method that brings the view of the specified type to the front. </summary>
        /// <typeparam name="TViewType">    Type of desired view to be brought in focus </typeparam>
        protected abstract TViewType BringToFrontImpl<TViewType>() where TViewType : IViewModel;

        /// <inheritdoc />
        public abstract Rectangle GetWorkingArea(IViewModel viewModel);

        /// <inheritdoc />
        public abstract Rectangle GetWorkingArea(Point point);

        /// <inheritdoc />
        public bool IsViewOpen<TViewType>() where TViewType : IViewModel
            => IsViewOpenImpl<TViewType>();

        /// <inheritdoc />
        public void ShowView(IView view)
            => ShowWindowImpl(default(IViewModel), view);

        /// <inheritdoc />
        public void ShowView(IViewModel parentViewModel, IView view)
            => ShowWindowImpl(parentViewModel, view);

        /// <inheritdoc />
        public void ShowView(System.IntPtr ownerIntPtr, IView view)
            => ShowWindowImpl(ownerIntPtr, view);

        /// <inheritdoc />
        public bool? ShowDialog(IView view)
            => ShowDialogImpl(view);

        /// <inheritdoc />
        public bool? ShowDialog(IView view, StartupLocation startupLocation)
            => ShowDialogImpl(view, startupLocation);

        /// <inheritdoc />
        public bool? ShowDialog(IViewModel parentViewModel, IView view)
            => ShowDialogImpl(parentViewModel, view);

        /// <inheritdoc />
        public bool? ShowDialog(System.IntPtr ownerIntPtr, IView view)
            => ShowDialogImpl(ownerIntPtr, view);

        /// <inheritdoc />
        public void BringToFront(IViewModel view)
            => BringToFrontImpl(view);

        /// <inheritdoc />
        public TViewType BringToFront<TViewType>() where TViewType : IViewModel
            => BringToFrontImpl<TViewType>();
    }
}
