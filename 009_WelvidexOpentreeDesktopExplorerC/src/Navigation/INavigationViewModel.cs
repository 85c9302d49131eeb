namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Threading.Tasks;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// This interface exposes the <see cref="NavigationViewModel" />.
    /// </summary>
    public interface INavigationViewModel : IAbstractWizardViewModel
    {
        /// <summary>
        /// Async intialise method.
        /// </summary>
        Task Initialise();

        /// <summary>
        /// Gets the history view model that holds the back, forward and parent commands for this
        /// navigation.
        /// </summary>
        INavigationHistoryViewModel GetHistory();
    }
}
