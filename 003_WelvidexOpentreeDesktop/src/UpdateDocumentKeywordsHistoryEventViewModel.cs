/*
 * View model for a keyword-update history event. It is registered under the DTO's type name so the
 * date group factory selects it, and it exposes the event's keywords as an observable collection
 * for display.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(UpdateDocumentKeywordsHistoryEventDto))]
    class UpdateDocumentKeywordsHistoryEventViewModel : AbstractHistoryEventViewModel, IUpdateDocumentKeywordsHistoryEventViewModel
    {
        public HistoryKeywordsViewModel Keywords { get; }
        public UpdateDocumentKeywordsHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }
            UpdateDocumentKeywordsHistoryEventDto dto = input.HistoryEvent as UpdateDocumentKeywordsHistoryEventDto;
            this.Keywords = new HistoryKeywordsViewModel(dto.Keywords);
        }
    }
}
