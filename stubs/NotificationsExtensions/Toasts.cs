// Stand-in for NotificationsExtensions.Toasts, which no registry serves here: only the toast
// types and members that the program calls, each handing on to its counterpart in the served
// Microsoft.Toolkit.Uwp.Notifications, which writes the toast's XML.
using System;
using System.Collections.Generic;
using Toolkit = Microsoft.Toolkit.Uwp.Notifications;

namespace NotificationsExtensions.Toasts
{
    public enum ToastScenario
    {
        Default,
        Alarm,
        Reminder,
        IncomingCall
    }

    public enum ToastDuration
    {
        Short,
        Long
    }

    public enum ToastActivationType
    {
        Foreground,
        Background,
        Protocol
    }

    /// <summary>
    /// A toast: what it shows, plays and offers, and how it starts the program when clicked.
    /// </summary>
    public sealed class ToastContent : INotificationContent
    {
        public ToastVisual Visual { get; set; }

        public ToastAudio Audio { get; set; }

        public IToastActions Actions { get; set; }

        public ToastScenario Scenario { get; set; }

        public ToastDuration Duration { get; set; }

        public string Launch { get; set; }

        public ToastActivationType ActivationType { get; set; }

        public string GetContent() => new Toolkit.ToastContent
        {
            Visual = Visual?.ToToolkit(),
            Audio = Audio?.ToToolkit(),
            Actions = Actions?.ToToolkit(),
            Scenario = (Toolkit.ToastScenario)Scenario,
            Duration = (Toolkit.ToastDuration)Duration,
            Launch = Launch,
            ActivationType = (Toolkit.ToastActivationType)ActivationType
        }.GetContent();
    }

    public sealed class ToastVisual
    {
        public ToastBindingGeneric BindingGeneric { get; set; }

        internal Toolkit.ToastVisual ToToolkit() => new Toolkit.ToastVisual { BindingGeneric = BindingGeneric?.ToToolkit() };
    }

    /// <summary>
    /// The lines of text that a toast shows.
    /// </summary>
    public sealed class ToastBindingGeneric
    {
        public IList<AdaptiveText> Children { get; } = new List<AdaptiveText>();

        internal Toolkit.ToastBindingGeneric ToToolkit()
        {
            var binding = new Toolkit.ToastBindingGeneric();
            foreach (var child in Children)
                binding.Children.Add(child.ToToolkit());
            return binding;
        }
    }

    /// <summary>
    /// The sound of a toast: the system's default.
    /// </summary>
    public sealed class ToastAudio
    {
        internal Toolkit.ToastAudio ToToolkit() => new Toolkit.ToastAudio();
    }

    public interface IToastActions
    {
        internal Toolkit.IToastActions ToToolkit();
    }

    /// <summary>
    /// The buttons of a toast.
    /// </summary>
    public sealed class ToastActionsCustom : IToastActions
    {
        public IList<ToastButton> Buttons { get; } = new List<ToastButton>();

        Toolkit.IToastActions IToastActions.ToToolkit()
        {
            var actions = new Toolkit.ToastActionsCustom();
            foreach (var button in Buttons)
                actions.Buttons.Add(button.ToToolkit());
            return actions;
        }
    }

    public sealed class ToastButton
    {
        public ToastButton(string content, string arguments)
        {
            Content = content ?? throw new ArgumentNullException(nameof(content));
            Arguments = arguments ?? throw new ArgumentNullException(nameof(arguments));
        }

        public string Content { get; }

        public string Arguments { get; }

        public ToastActivationType ActivationType { get; set; }

        internal Toolkit.ToastButton ToToolkit() =>
            new Toolkit.ToastButton(Content, Arguments) { ActivationType = (Toolkit.ToastActivationType)ActivationType };
    }
}
