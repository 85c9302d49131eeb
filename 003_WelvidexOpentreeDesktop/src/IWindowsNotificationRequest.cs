/*
 * Describes a Windows toast request as NotificationsExtensions notification content. It mirrors
 * the toast's visual, audio, action, timing and activation settings, with an optional display
 * timestamp and a getter-only dictionary for extra properties.
 */
using NotificationsExtensions;
using NotificationsExtensions.Toasts;
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop
{

    public interface IWindowsNotificationRequest : INotificationContent
    {
        ToastVisual Visual { get; set; }

        ToastAudio Audio { get; set; }

        IToastActions Actions { get; set; }

        string ToastHeader { get; set; }

        ToastScenario Scenario { get; set; }

        ToastDuration Duration { get; set; }

        string Launch { get; set; }

        DateTimeOffset? DisplayTimestamp { get; set; }

        string HintToastId { get; set; }

        ToastActivationType ActivationType { get; set; }

        IDictionary<string, string> AdditionalProperties { get; }
    }
    
}
