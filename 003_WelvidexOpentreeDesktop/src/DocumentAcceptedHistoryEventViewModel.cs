/*
 * View model for a document-accepted history event. It is registered under the DTO's type name so
 * the date group factory selects it, and it wraps the event's comments in a view model for
 * display.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(DocumentAcceptedHistoryEventDto))]
    class DocumentAcceptedHistoryEventViewModel : AbstractHistoryEventViewModel, IDocumentAcceptedHistoryEventViewModel
    {
        public HistoryCommentsViewModel Comments { get; }

        public DocumentAcceptedHistoryEventViewModel(HistoryEventViewModelInput input) : base(input) 
        {
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }
            DocumentAcceptedHistoryEventDto dto = input.HistoryEvent as DocumentAcceptedHistoryEventDto;
            this.Comments = new HistoryCommentsViewModel(dto.Comments);
        }
    }
}
