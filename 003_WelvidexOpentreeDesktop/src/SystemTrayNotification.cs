/*
 * Immutable record of a notification's title, text and optional click callback; the callback is
 * null when not given.
 */
using System;

namespace Welvidex.Opentree.Desktop
{
    internal class SystemTrayNotification
    {
        public string Title { get; }
        public string Text { get; }
        public Action OnClick { get; }
        public SystemTrayNotification(string title, string text, Action onClick = null)
        {
            this.Title = title;
            this.Text = text;
            OnClick = onClick;
        }
    }
}
