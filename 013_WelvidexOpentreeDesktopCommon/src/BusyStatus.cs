/*
 * Busy status type; adds no state or behaviour beyond AbstractViewModel.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    public class BusyStatus : AbstractViewModel, IMessageStatus
    {
        /// <inheritdoc />
        public BusyStatus()
        {
        }
    }
}
