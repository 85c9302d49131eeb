/*
 * View model for a delete-document history event, registered under the DTO's type name; it only
 * carries the base's wrapped event.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(DeleteDocumentHistoryEventDto))]
    class DeleteDocumentHistoryEventViewModel : AbstractHistoryEventViewModel, IDeleteDocumentHistoryEventViewModel
    {
        public DeleteDocumentHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
        }
    }
}
