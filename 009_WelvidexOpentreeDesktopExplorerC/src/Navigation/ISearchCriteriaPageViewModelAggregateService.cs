namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;

    /// <summary>
    /// ISearchCriteriaPageViewModelAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface ISearchCriteriaPageViewModelAggregateService
    {
        /// <summary>
        /// Gets or sets the CreateAvailableCriteriaViewModel function.
        /// </summary>
        public Func<AvailableCriteriaViewModelInput, IocKey, IIocKeyedTypeResolver<IAvailableCriteriaViewModel>> CreateAvailableCriteriaViewModel { get; set; }

        /// <summary>
        /// Gets or sets the application messenger used by the search criteria page.
        /// </summary>
        IApplicationMessenger ApplicationMessenger { get; set; }

        /// <summary>
        /// Gets or sets the handler for view-not-found exceptions. Both criteria factories resolve
        /// view models by IocKey, and that lookup can fail for a key that has no registration. This
        /// bundle has the default scope, unlike the per-dependency bundles it builds on, so a
        /// maintainer should check which scope is shared before keeping state in these services.
        /// </summary>
        IViewNotFoundExceptionHandler ViewNotFoundExceptionHandler { get; set; }

        /// <summary>
        /// Gets or sets the CreateCriteriaViewModel function.
        /// </summary>
        public Func<CriteriaViewModelInput, IocKey, IIocKeyedTypeResolver<ICriteriaViewModel>> CreateCriteriaViewModel { get; set; }

        /// <summary>
        /// Gets or sets the UpdateSearchCriteriaUow function.
        /// </summary>
        public Func<UpdateSearchCriteriaUowInput, Owned<IUpdateSearchCriteriaUow>> UpdateSearchCriteriaUow { get; set; }

        /// <summary>
        /// Gets or sets the CreateSaveSearchUow function.
        /// </summary>
        public Func<SaveNewSearchUowInput, Owned<ISaveNewSearchUow>> CreateSaveSearchUow { get; set; }

        /// <summary>
        /// Gets or sets the UpdateSearchUow function.
        /// </summary>
        public Func<UpdateSearchUowInput, Owned<IUpdateSearchUow>> UpdateSearchUow { get; set; }
    }
}
