/*
 * Reviewer response states: awaiting review (zero), accepted or rejected.
 */
namespace Welvidex.Opentree.Application
{
    public enum DocumentReviewerResponseState
    {
        AwaitingReview,
        Accepted,
        Rejected
    }
}
