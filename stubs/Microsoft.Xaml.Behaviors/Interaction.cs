// Stand-in for Microsoft.Xaml.Behaviors (Interaction), which no registry serves here: the attached
// collections through which markup attaches behaviours and triggers to an element.
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
            "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            if (!(obj.GetValue(BehaviorsProperty) is BehaviorCollection behaviors))
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }

            return behaviors;
        }

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            if (!(obj.GetValue(TriggersProperty) is TriggerCollection triggers))
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }

            return triggers;
        }
    }

    /// <summary>
    /// Attaches each behaviour added to it to the owner, and detaches each one removed.
    /// </summary>
    public class BehaviorCollection : FreezableCollection<Behavior>
    {
        internal BehaviorCollection(DependencyObject owner)
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (Behavior behavior in e.OldItems)
                        behavior.Detach();
                if (e.NewItems != null)
                    foreach (Behavior behavior in e.NewItems)
                        behavior.Attach(owner);
            };
        }
    }

    /// <summary>
    /// Attaches each trigger added to it to the owner, and detaches each one removed.
    /// </summary>
    public class TriggerCollection : FreezableCollection<EventTrigger>
    {
        internal TriggerCollection(DependencyObject owner)
        {
            ((INotifyCollectionChanged)this).CollectionChanged += (s, e) =>
            {
                if (e.OldItems != null)
                    foreach (EventTrigger trigger in e.OldItems)
                        trigger.Detach();
                if (e.NewItems != null)
                    foreach (EventTrigger trigger in e.NewItems)
                        trigger.Attach(owner);
            };
        }
    }
}
