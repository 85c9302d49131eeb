namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// This interface exposes the <see cref="SearchFolderNavigationViewModel" />.
    /// </summary>
    public interface ISearchFolderNavigationViewModel : ISearchNavigationHistoryViewModel, System.IDisposable
    {
        /// <summary>
        /// Gets the children of the root.
        /// </summary>
        ObservableCollection<Common.ITreeNodeViewModel> Children { get; }

        /// <summary>
        /// Gets or set the selected item.
        /// </summary>
        Common.ITreeNodeViewModel SelectedItem { get; set; }

        /// <summary>
        /// Initialse the view model.
        /// </summary>
        /// <returns>The <see cref="Task"/>.</returns>
        Task Initialise();
    }
}
