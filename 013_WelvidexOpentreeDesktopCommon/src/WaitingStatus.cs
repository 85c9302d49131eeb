/*
 * Waiting status type; adds no state or behaviour beyond AbstractViewModel.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    public class WaitingStatus : AbstractViewModel, IMessageStatus
    {
        /// <inheritdoc />
        public WaitingStatus()
        {
        }
    }
}
