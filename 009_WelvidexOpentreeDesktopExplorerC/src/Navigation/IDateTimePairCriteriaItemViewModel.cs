/*
 * Date-range criterion typed on DateTimePair, with a read-only ShowDateSelection flag and DTO
 * round-tripping.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public interface IDateTimePairCriteriaItemViewModel : ICriteriaItemDtoProvider, ICriteriaItemViewModel<DateTimePair>
    {
        bool ShowDateSelection { get; }
    }


    /// <summary>
    /// This attribute sets PerCall through the named InstanceScope argument instead of a positional
    /// one.
    /// </summary>
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.PerCall)]
    interface IDateTimePairCriteriaItemViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
    }
}
