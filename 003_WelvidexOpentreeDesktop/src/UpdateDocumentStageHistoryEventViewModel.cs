/*
 * View model for a stage-update history event, registered under the DTO's type name so the date
 * group factory selects it; it adds nothing beyond the base's event.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(UpdateDocumentStageHistoryEventDto))]
    class UpdateDocumentStageHistoryEventViewModel : AbstractHistoryEventViewModel, IUpdateDocumentStageHistoryEventViewModel
    {
        public UpdateDocumentStageHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
            UpdateDocumentStageHistoryEventDto dto = input.HistoryEvent as UpdateDocumentStageHistoryEventDto;
        }
    }
}
