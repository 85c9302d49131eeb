namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// IGetSavedSearchesViewModel
    /// </summary>
    internal interface IGetSavedSearchesViewModel : IViewModel
    {
        /// <summary>
        /// Gets the available favourites
        /// </summary>
        IList<ISearchPropertiesViewModel> Items { get; }

        /// <summary>
        /// Gets or sets the selected view model item.
        /// </summary>
        ISearchPropertiesViewModel SelectedItem { get; set; }

        /// <summary>
        /// Initates the view model.
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        Task Initalise();
    }
}
