/*
 * Question status type; adds no state or behaviour beyond AbstractViewModel.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    public class QuestionStatus : AbstractViewModel, IMessageStatus
    {
        /// <inheritdoc />
        public QuestionStatus()
        {
        }
    }
}
