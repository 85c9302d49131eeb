/*
 * IoC-marked aggregate interface giving its consumer only the core model.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocAggregateService]
    internal interface IReviewPanelSizeChangedUowAggregateService
    {
        ICoreModel CoreModel { get; set; }
    }
}
