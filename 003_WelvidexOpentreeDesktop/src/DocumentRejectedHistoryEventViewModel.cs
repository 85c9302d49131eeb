using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using System;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Resolved by the DocumentRejectedHistoryEventDto type name; it shows the review comments.
    /// </summary>
    [IocType(Key = nameof(DocumentRejectedHistoryEventDto))]
    class DocumentRejectedHistoryEventViewModel : AbstractHistoryEventViewModel, IDocumentRejectedHistoryEventViewModel
    {
        public HistoryCommentsViewModel Comments { get; }

        public DocumentRejectedHistoryEventViewModel(HistoryEventViewModelInput input) : base(input) 
        {
            // The base constructor has already rejected a null input, so this check is never
            // reached.
            if (input == null)
            {
                throw new ArgumentNullException(nameof(input));
            }
            // The cast relies on the resolution key; the comments list is passed on unchecked.
            DocumentRejectedHistoryEventDto dto = input.HistoryEvent as DocumentRejectedHistoryEventDto;
            this.Comments = new HistoryCommentsViewModel(dto.Comments);
        }
    }
}
