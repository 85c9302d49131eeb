/*
 * Success status type; adds no state or behaviour beyond AbstractViewModel.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    public class SuccessStatus : AbstractViewModel, IMessageStatus
    {
        /// <inheritdoc />
        public SuccessStatus()
        {
        }
    }
}
