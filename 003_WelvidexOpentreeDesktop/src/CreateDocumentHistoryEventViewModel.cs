/*
 * View model for a document-creation history event. It is registered under the DTO's type name so
 * the date group factory selects it, and it exposes the event's keywords as an observable
 * collection.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(CreateDocumentHistoryEventDto))]
    class CreateDocumentHistoryEventViewModel : AbstractHistoryEventViewModel, ICreateDocumentHistoryEventViewModel
    {
        public HistoryKeywordsViewModel Keywords { get; }

        public CreateDocumentHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
            CreateDocumentHistoryEventDto dto = input.HistoryEvent as CreateDocumentHistoryEventDto;
            this.Keywords = new HistoryKeywordsViewModel(dto.Keywords);
        }
    }
}
