namespace Welvidex.Opentree.Desktop.Common
{
    /// <inheritdoc />
    public abstract partial class AbstractViewMediator : IViewMediator
    {
        /// <summary>   Method that shows new view in a dialog. </summary>
        /// <param name="ownerIntPtr">  The handle of the owning window. </param>
        /// <param name="newView">      The view of the new dialog. </param>
        protected abstract bool? ShowDialogImpl(System.IntPtr ownerIntPtr, IView newView);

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
        public bool? ShowDialog(System.IntPtr ownerIntPtr, IView view)
            => ShowDialogImpl(ownerIntPtr, view);
    }
}
