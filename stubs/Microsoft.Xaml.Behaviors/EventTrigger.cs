// Stand-in for Microsoft.Xaml.Behaviors (EventTrigger, TriggerAction), which no registry serves
// here: only the members that the parts call, on WPF's own Freezable.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// An action that a trigger runs.
    /// </summary>
    public abstract class TriggerAction : Animatable
    {
        protected abstract void Invoke(object parameter);

        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public class TriggerActionCollection : FreezableCollection<TriggerAction>
    {
    }

    /// <summary>
    /// Listens to the event named EventName on the element it is attached to, and runs its Actions
    /// with the event's arguments each time it is raised.
    /// </summary>
    public class EventTrigger : Animatable
    {
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
            nameof(EventName), typeof(string), typeof(EventTrigger), new PropertyMetadata("Loaded"));

        private static readonly MethodInfo HandlerMethod =
            typeof(EventTrigger).GetMethod(nameof(OnEventRaised), BindingFlags.Instance | BindingFlags.NonPublic);

        private DependencyObject _associatedObject;
        private EventInfo _event;
        private Delegate _handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public TriggerActionCollection Actions { get; } = new TriggerActionCollection();

        public void Attach(DependencyObject dependencyObject)
        {
            Detach();
            _associatedObject = dependencyObject;
            _event = dependencyObject?.GetType().GetEvent(EventName)
                     ?? throw new ArgumentException($"The element has no event named '{EventName}'.");
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, HandlerMethod);
            _event.AddEventHandler(dependencyObject, _handler);
        }

        public void Detach()
        {
            _event?.RemoveEventHandler(_associatedObject, _handler);
            _associatedObject = null;
            _event = null;
            _handler = null;
        }

        private void OnEventRaised(object sender, EventArgs eventArgs) => OnEvent(eventArgs);

        /// <summary>
        /// Runs every action with the event's arguments.
        /// </summary>
        protected virtual void OnEvent(EventArgs eventArgs)
        {
            foreach (var action in Actions)
            {
                action.CallInvoke(eventArgs);
            }
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }
}
