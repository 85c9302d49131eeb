// Stand-in for Microsoft.Xaml.Behaviors (Interaction), which no registry serves here: the attached
// collection through which markup attaches behaviours to an element.
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
            "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject obj)
        {
            if (!(obj.GetValue(BehaviorsProperty) is BehaviorCollection behaviors))
            {
                behaviors = new BehaviorCollection(obj);
                obj.SetValue(BehaviorsProperty, behaviors);
            }

            return behaviors;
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
}
