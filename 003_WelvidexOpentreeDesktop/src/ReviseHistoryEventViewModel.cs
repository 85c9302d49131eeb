/*
 * View model for a revise history event, registered under the DTO's type name; it carries only the
 * base's event.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(ReviseHistoryEventDto))]
    class ReviseHistoryEventViewModel : AbstractHistoryEventViewModel, IReviseHistoryEventViewModel
    {
        public ReviseHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
        }
    }
}
