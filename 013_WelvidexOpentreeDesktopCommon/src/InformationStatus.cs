/*
 * Information status type; adds no state or behaviour beyond AbstractViewModel.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    public class InformationStatus : AbstractViewModel, IMessageStatus
    {
        /// <inheritdoc />
        public InformationStatus()
        {
        }
    }
}
