/*
 * Warning status type; adds no state or behaviour beyond AbstractViewModel.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    public class WarningStatus : AbstractViewModel, IMessageStatus
    {
        /// <inheritdoc />
        public WarningStatus()
        {
        }
    }
}
