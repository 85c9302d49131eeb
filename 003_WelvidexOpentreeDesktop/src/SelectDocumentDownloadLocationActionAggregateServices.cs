/*
 * Three aggregates for the download location action. The get and post units of work each receive
 * the core model through their own aggregate, and the view model receives the messenger, the
 * ViewMediator and factories for both units of work.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// This aggregate and the post aggregate below give no instance scope, unlike the view model
    /// aggregate, so they use whatever default the attribute applies.
    /// </summary>
    [IocAggregateService]
    internal interface ISelectDocumentDownloadLocationActionGetUowAggregateService
    {
        ICoreModel CoreModel{ get; set; }
    }

    [IocAggregateService]
    internal interface ISelectDocumentDownloadLocationActionPostUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }

    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerViewModel)]
    internal interface ISelectDocumentDownloadLocationActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        IViewMediator ViewMediator { get; set; }

        /// <summary>
        /// Both factories return their unit of work in Owned, so the view model disposes each one
        /// it asks for.
        /// </summary>
        Func<SelectDocumentDownloadLocationActionGetUowInput, Owned<ISelectDocumentDownloadLocationActionGetUow>> SelectDocumentDownloadLocationActionGetUow { get; set; }

        Func<SelectDocumentDownloadLocationActionPostUowInput, Owned<ISelectDocumentDownloadLocationActionPostUow>> SelectDocumentDownloadLocationActionPostUow { get; set; }
    }
}
