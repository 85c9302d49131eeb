/*
 * View model for a view-attached-document history event, registered under the DTO's type name; it
 * carries only the base's event.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(ViewAttachedDocumentHistoryEventDto))]
    class ViewAttachedDocumentHistoryEventViewModel : AbstractHistoryEventViewModel, IViewAttachedDocumentHistoryEventViewModel
    {
        public ViewAttachedDocumentHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
        }
    }
}
