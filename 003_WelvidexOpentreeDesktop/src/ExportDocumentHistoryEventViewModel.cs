/*
 * View model for an export-document history event, registered under the DTO's type name so the
 * date group selects it; it adds nothing beyond the base.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(ExportDocumentHistoryEventDto))]
    class ExportDocumentHistoryEventViewModel : AbstractHistoryEventViewModel, IExportDocumentHistoryEventViewModel
    {
        public ExportDocumentHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
            ExportDocumentHistoryEventDto dto = input.HistoryEvent as ExportDocumentHistoryEventDto;
        }
    }
}
