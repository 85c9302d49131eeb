/*
 * An aggregate service that gives the navigate-to-favourite unit of work access to the core model.
 */
using Autofac.Extras.Bootstrap;

using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;

using Welvidex.Opentree.Desktop.Common;



namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService]
    internal interface INavigateToFavouriteUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
