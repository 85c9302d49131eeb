/*
 * View model for an open-document history event, registered under the DTO's type name; it carries
 * only the base's event.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(OpenDocumentHistoryEventDto))]
    class OpenDocumentHistoryEventViewModel : AbstractHistoryEventViewModel, IOpenDocumentHistoryEventViewModel
    {
        public OpenDocumentHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
        }
    }
}
