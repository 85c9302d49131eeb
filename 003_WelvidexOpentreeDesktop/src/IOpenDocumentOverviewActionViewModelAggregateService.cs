/*
 * Gives the open-document overview action view model units of work to get and post the open
 * document action and to open a document. Each is built from its own input and wrapped in Owned.
 */
using System;
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.Instance)]
    internal interface IOpenDocumentOverviewActionViewModelAggregateService
    {
        Func<GetOpenDocumentActionUowInput, Owned<IGetOpenDocumentActionUow>> GetOpenDocumentActionUow { get; set; }
        Func<PostOpenDocumentActionUowInput, Owned<IPostOpenDocumentActionUow>> PostOpenDocumentActionUow { get; set; }
        Func<OpenDocumentUowInput, Owned<IOpenDocumentUow>> OpenDocumentUow { get; set; }
    }
}
