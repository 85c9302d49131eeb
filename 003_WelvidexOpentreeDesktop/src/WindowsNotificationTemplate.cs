/*
 * Builds a new toast request each time it is called, so a caller can change the returned object
 * without affecting later toasts.
 */
using Autofac.Extras.Bootstrap;
using NotificationsExtensions;
using NotificationsExtensions.Toasts;
using System;
using System.Windows.Controls;

namespace Welvidex.Opentree.Desktop
{
    [IocType(Autofac.Extras.Bootstrap.InstanceScope.Single)]
    internal class WindowsNotificationTemplate : IWindowsNotificationTemplate
    {
        /// <summary>
        /// Generates the default Toast.
        /// </summary>
        /// <returns>WindowsNotificationRequest</returns>
        public WindowsNotificationRequest OpentreeToast()
        {
            

            // The request carries a launch argument and two text lines, the first limited to one
            // line. It uses protocol activation and a display time taken when the request is
            // built, which GetContent later converts to UTC.
            var request = new WindowsNotificationRequest()
            {                
                Launch = "\\toast",
                Visual = new ToastVisual()
                {
                    BindingGeneric = new ToastBindingGeneric()
                    {                        
                        Children =
                        {
                            new AdaptiveText()
                            {                                
                                Text = "Example Toast",
                                HintMaxLines = 1
                            },

                            new AdaptiveText()
                            {
                                Text = "Desktop Bridge activation test"
                            }
                        }
                    }
                },
                ActivationType = ToastActivationType.Protocol,
                DisplayTimestamp = DateTime.Now,
            };

            // The actions are assigned after the request is constructed: one button whose argument
            // is a protocol string, itself activated by protocol.
            request.Actions = new ToastActionsCustom()
            {
                Buttons =
                {
                    new ToastButton("Launch Opentree", "opentree:\\\\opentree")
                    {
                        ActivationType = ToastActivationType.Protocol
                    }
                }
            };

            return request;
        }
    }
}
