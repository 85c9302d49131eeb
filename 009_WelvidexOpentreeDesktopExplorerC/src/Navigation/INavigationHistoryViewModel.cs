namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Windows.Input;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// This interface exposes the <see cref="NavigationHistoryViewModel" />.
    /// </summary>
    public interface INavigationHistoryViewModel
    {
        /// <summary>
        /// Gets the GoBack
        /// </summary>
        ICommand GoBack { get; }

        /// <summary>
        /// Gets the GoForward
        /// </summary>
        ICommand GoForward { get; }

        /// <summary>
        /// Gets the GoToParent
        /// </summary>
        ICommand GoToParent { get; }
    }
}
