/*
 * Declares a notifier that takes a Windows notification request and sends it.
 */
namespace Welvidex.Opentree.Desktop
{
    internal interface IWindowsNotifier
    {
        void Send(WindowsNotificationRequest toastRequest);
    }
}
