/*
 * View model for a check-in history event. It is registered under the DTO's type name, which is
 * how the date group picks it, and it wraps the event's keywords and references in display view
 * models.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(CheckInHistoryEventDto))]
    class CheckInHistoryEventViewModel : AbstractHistoryEventViewModel, ICheckInHistoryEventViewModel
    {
        public HistoryKeywordsViewModel Keywords { get; }
        public HistoryReferencesViewModel References { get; }

        public CheckInHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
            CheckInHistoryEventDto dto = input.HistoryEvent as CheckInHistoryEventDto;
            this.Keywords = new HistoryKeywordsViewModel(dto.Keywords);
            this.References = new HistoryReferencesViewModel(dto.References);
        }
    }
}
