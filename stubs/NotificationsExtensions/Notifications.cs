// Stand-in for NotificationsExtensions (INotificationContent, AdaptiveText), which no registry
// serves here: only the members that the program calls, handing on to the served
// Microsoft.Toolkit.Uwp.Notifications.
using Toolkit = Microsoft.Toolkit.Uwp.Notifications;

namespace NotificationsExtensions
{
    /// <summary>
    /// Notification content that gives its XML.
    /// </summary>
    public interface INotificationContent
    {
        string GetContent();
    }

    /// <summary>
    /// A line of text in a notification.
    /// </summary>
    public sealed class AdaptiveText
    {
        public string Text { get; set; }

        public int? HintMaxLines { get; set; }

        internal Toolkit.AdaptiveText ToToolkit() => new Toolkit.AdaptiveText { Text = Text, HintMaxLines = HintMaxLines };
    }
}
