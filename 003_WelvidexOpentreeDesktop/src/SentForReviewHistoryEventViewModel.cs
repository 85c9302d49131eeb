/*
 * View model for a sent-for-review history event, registered under the DTO's type name and exposed
 * through the revise interface.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Key = nameof(SentForReviewHistoryEventDto))]
    class SentForReviewHistoryEventViewModel : AbstractHistoryEventViewModel, IReviseHistoryEventViewModel
    {
        public SentForReviewHistoryEventViewModel(HistoryEventViewModelInput input) : base(input)
        {
        }
    }
}
