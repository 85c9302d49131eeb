/*
 * View model for a copy-out history event, registered under the DTO's type name so the date group
 * factory selects it; it adds nothing beyond the base.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(CopyOutHistoryEventDto))]
    class CopyOutHistoryEventViewModel: AbstractHistoryEventViewModel, ICopyOutHistoryEventViewModel
    {
        public CopyOutHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
            CopyOutHistoryEventDto dto = input.HistoryEvent as CopyOutHistoryEventDto;
        }
    }
}
