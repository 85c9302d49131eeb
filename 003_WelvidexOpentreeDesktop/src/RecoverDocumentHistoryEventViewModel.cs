/*
 * View model for a recover-document history event, registered under the DTO's type name; it
 * carries only the base's event.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(RecoverDocumentHistoryEventDto))]
    class RecoverDocumentHistoryEventViewModel : AbstractHistoryEventViewModel, IRecoverDocumentHistoryEventViewModel
    {
        public RecoverDocumentHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
        }
    }
}
