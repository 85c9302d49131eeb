/*
 * View model for a copy-from history event, registered under the DTO's type name so the date group
 * factory selects it; it adds nothing to the base's event.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(CopyFromHistoryEventDto))]
    class CopyFromHistoryEventViewModel : AbstractHistoryEventViewModel, ICopyFromHistoryEventViewModel
    {
        public CopyFromHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
            CopyFromHistoryEventDto dto = input.HistoryEvent as CopyFromHistoryEventDto;
        }
    }
}
