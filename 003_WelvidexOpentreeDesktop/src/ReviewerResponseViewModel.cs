/*
 * Pairs one reviewer's response state with that reviewer's comment for the review list. The
 * comment is required and throws ArgumentNullException when null.
 */
using System;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class ReviewerResponseViewModel : AbstractViewModel
    {
        public DocumentReviewerResponseState State { get; }
        public UserCommentViewModel Comment { get; }
        public ReviewerResponseViewModel(DocumentReviewerResponseState state, UserCommentViewModel comment)
        {
            State = state;
            Comment = comment ?? throw new ArgumentNullException(nameof(comment));
        }
    }
}
