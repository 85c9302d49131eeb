namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// IPathViewModel
    /// </summary>
    public interface IPathViewModel : IViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the Address bar value.
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// Gets the breadcrumbs.
        /// </summary>
        public ObservableCollection<IBreadcrumbViewModel> Breadcrumbs { get; }

        /// <summary>
        /// Gets the RefreshList command.
        /// </summary>
        public ICommand RefreshList { get; }

        /// <summary>
        /// Gets the GoToPath command.
        /// </summary>
        public ICommand GoToPath { get; }

        /// <summary>
        /// Async intialise method.
        /// </summary>
        public Task Initalise();
    }
}
