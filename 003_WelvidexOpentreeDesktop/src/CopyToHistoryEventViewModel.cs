/*
 * View model for a copy-to history event, registered under the DTO's type name so the date group
 * factory selects it; it adds nothing beyond the base.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(CopyToHistoryEventDto))]
    class CopyToHistoryEventViewModel : AbstractHistoryEventViewModel, ICopyToHistoryEventViewModel
    {
        public CopyToHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
            CopyToHistoryEventDto dto = input.HistoryEvent as CopyToHistoryEventDto;
        }
    }
}
