/*
 * An aggregate service that gives the open document unit of work access to the core model.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService()]
    internal interface IOpenDocumentUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
