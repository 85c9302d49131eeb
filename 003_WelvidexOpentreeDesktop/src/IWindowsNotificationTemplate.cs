/*
 * Declares a template whose method returns an Opentree toast request.
 */
namespace Welvidex.Opentree.Desktop
{
    internal interface IWindowsNotificationTemplate
    {
        WindowsNotificationRequest OpentreeToast();
    }
}
