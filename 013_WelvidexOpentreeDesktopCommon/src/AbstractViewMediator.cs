namespace Welvidex.Opentree.Desktop.Common
{
    /// <inheritdoc />
    public abstract partial class AbstractViewMediator : IViewMediator
    {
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
