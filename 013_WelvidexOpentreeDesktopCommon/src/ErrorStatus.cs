/*
 * Error status type; adds no state or behaviour beyond AbstractViewModel.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    public class ErrorStatus : AbstractViewModel, IMessageStatus
    {
        /// <inheritdoc />
        public ErrorStatus()
        {
        }
    }
}
