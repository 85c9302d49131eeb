// Stand-in for Microsoft.Xaml.Behaviors (EventTrigger), which no registry serves here: only the
// members that the parts call, on WPF's own Freezable.
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>
    /// The base that 013's HandlingEventTrigger overrides: OnEvent is where a trigger runs its
    /// actions. No part attaches a trigger or gives it actions, so the base has none to run.
    /// </summary>
    public class EventTrigger : Animatable
    {
        protected virtual void OnEvent(EventArgs eventArgs)
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }
}
