namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree.Desktop.Common;
    using Welvidex.Opentree.Desktop.Core;

    /// <summary>
    /// IPathViewModelAggregateService
    /// </summary>
    [IocAggregateService]
    internal interface IPathViewModelAggregateService
    {
        /// <summary>
        /// Gets the IApplicationMessenger
        /// </summary>
        public IApplicationMessenger ApplicationMessenger { set; get; }

        /// <summary>
        /// Gets the IViewNotFoundExceptionHandler
        /// </summary>
        IViewNotFoundExceptionHandler ViewNotFoundExceptionHandler { set; get; }

        /// <summary>
        /// Gets the CreateBreadcrumbViewModel function.
        /// </summary>
        public Func<BreadcrumbViewModelInput, IBreadcrumbViewModel> CreateBreadcrumbViewModel { get; set; }

        /// <summary>
        /// Gets the GotoPathUow function.
        /// </summary>
        public Func<GotoPathUowInput, Owned<IGotoPathUow>> GotoPathUow { get; set; }
    }
}
