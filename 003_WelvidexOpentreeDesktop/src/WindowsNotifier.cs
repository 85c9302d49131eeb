/*
 * Shows a toast by loading a request's XML into a WinRT XmlDocument and posting it through a
 * notifier for a fixed application id.
 */
using Autofac.Extras.Bootstrap;
using NotificationsExtensions;
using NotificationsExtensions.Toasts;
using System;
using System.Windows;
using System.Windows.Markup;
using System.Linq;
using Windows.Data.Xml.Dom;
using Windows.UI.Popups;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Documents;
using Windows.UI.Notifications;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Autofac.Extras.Bootstrap.InstanceScope.Single)]
    class WindowsNotifier : IWindowsNotifier
    {
        private const String APP_ID = "Opentree.Desktop";
        /// <summary>
        /// Send a windows toast.
        /// </summary>
        /// <param name="toastRequest">Request to send.</param>
        public void Send(WindowsNotificationRequest toastRequest)
        {
            // GetContent produces the XML string. LoadXml throws if that string is malformed, so
            // nothing is shown in that case.
            XmlDocument toastDoc = CreateToastDoc(toastRequest.GetContent());
            var notification = new ToastNotification(toastDoc);
            // A new notifier is created for APP_ID on each send rather than being kept between
            // calls.
            ToastNotificationManager.CreateToastNotifier(APP_ID).Show(notification);
        }

        /// <summary>
        /// Create xml document from template.
        /// </summary>
        /// <param name="xml">for xml doc load.</param>
        private XmlDocument CreateToastDoc(String xml)
        {
            XmlDocument toastXML = new XmlDocument();
            toastXML.LoadXml(xml);

            return toastXML;           
        }
    }
}
