namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Core;

    /// <summary>
    /// IGetSavedSearchesViewModelAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IGetSavedSearchesViewModelAggregateService
    {
        /// <summary>
        /// Gets the IApplicationMessenger
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Gets or sets the DeleteSavedSearchUow function.
        /// </summary>
        Func<DeleteSavedSearchUowInput, Owned<IDeleteSavedSearchUow>> DeleteSavedSearchUow { get; set; }

        /// <summary>
        /// Gets or sets the GetSavedSearchesUow function.
        /// </summary>
        Func<GetSavedSearchesUowInput, Owned<IGetSavedSearchesUow>> GetSavedSearchesUow { get; set; }

        /// <summary>
        /// Gets the CreateSearchPropertiesViewModel function.
        /// </summary>
        Func<SearchPropertiesViewModelInput, ISearchPropertiesViewModel> CreateSearchPropertiesViewModel { get; set; }
    }
}
