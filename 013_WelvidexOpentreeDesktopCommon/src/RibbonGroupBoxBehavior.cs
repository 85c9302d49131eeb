/*
 * Mirrors a bound collection as ribbon groups inside one RibbonTabItem, with one GenericGroupItem
 * per item and that item as its DataContext. The source is read when the tab item raises Loaded.
 * UpdateItemsSource then drops the old groups, subscribes to the new source if it raises change
 * notifications, and adds a group per item. After that, OnGroupTabsChanged keeps the groups in
 * step with the source. On Unloaded the groups are removed and the subscription is dropped, and
 * the _index list limits clearing to groups made here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Fluent;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    public class RibbonGroupBoxBehavior : Behavior<RibbonTabItem>
    {
        /// <summary>
        /// Kept in a field so the same delegate instance is added to and later removed from each
        /// source.
        /// </summary>
        private NotifyCollectionChangedEventHandler _collectionChangedEventHandler;
        /// <summary>
        /// The source currently subscribed to, or null; it is unsubscribed before any other source
        /// is taken.
        /// </summary>
        private INotifyCollectionChanged _notifyCollectioChanged;
        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        /// <summary>
        /// Groups created by this behavior, in the order added; Clear and Reset remove only these,
        /// so groups placed in the tab some other way stay.
        /// </summary>
        private readonly IList<RibbonGroupBox> _index = new List<RibbonGroupBox>();

        /// <summary>
        /// Has no change callback, so a new value is picked up only on the tab item's next Loaded.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(RibbonGroupBoxBehavior), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Bound one-way into each generated group, so changing it here restyles every group
        /// already made.
        /// </summary>
        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register(nameof(HeaderTemplate), typeof(DataTemplate), typeof(RibbonGroupBoxBehavior),
                new PropertyMetadata());

        public static readonly DependencyProperty HeaderTemplateSelectorProperty =
            DependencyProperty.Register(nameof(HeaderTemplateSelector), typeof(System.Windows.Controls.DataTemplateSelector), typeof(RibbonGroupBoxBehavior),
                new PropertyMetadata());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate HeaderTemplate
        {
            get => (DataTemplate)GetValue(HeaderTemplateProperty);
            set => SetValue(HeaderTemplateProperty, value);
        }

        public System.Windows.Controls.DataTemplateSelector HeaderTemplateSelector
        {
            get => (System.Windows.Controls.DataTemplateSelector)GetValue(HeaderTemplateSelectorProperty);
            set => SetValue(HeaderTemplateSelectorProperty, value);
        }

        protected override void OnAttached()
        {
            var rti = AssociatedObject;
            if (rti != null)
            {
                _collectionChangedEventHandler = OnGroupTabsChanged;
                // Registered with handledEventsToo set to true, so the handler runs even when
                // another handler has already marked Loaded as handled; the delegate is kept for
                // RemoveHandler in OnDetaching.
                rti.AddHandler(FrameworkElement.LoadedEvent, 
                    _loaded = OnLoaded, true);
                rti.AddHandler(FrameworkElement.UnloadedEvent, 
                    _unLoaded = OnUnloaded, true);
            }

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            var rti = AssociatedObject;
            if (rti != null)
            {
                rti.RemoveHandler(FrameworkElement.LoadedEvent, _loaded);
                rti.RemoveHandler(FrameworkElement.UnloadedEvent, _unLoaded);
            }

            base.OnDetaching();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is RibbonTabItem rti)
            {
                UpdateItemsSource(rti, ItemsSource);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is RibbonTabItem rti)
            {
                // Passing null unsubscribes from the old source and removes every generated group.
                // The field must be cleared here because UpdateItemsSource replaces it only when
                // the new value raises notifications.
                UpdateItemsSource(rti, null);
                _notifyCollectioChanged = null;
            }
        }

        private void UpdateItemsSource(RibbonTabItem ribbonTabItem, IEnumerable newItems)
        {
            // Dropping the old subscription first means a second Loaded with the same source does
            // not attach the handler twice.
            if (_notifyCollectioChanged != null)
            {
                _notifyCollectioChanged.CollectionChanged -= _collectionChangedEventHandler;
            }

            Clear(ribbonTabItem);

            // A source that does not raise change notifications gets groups for its current items
            // only.
            if (newItems is INotifyCollectionChanged notifyCollection)
            {
                _notifyCollectioChanged = notifyCollection;
                _notifyCollectioChanged.CollectionChanged += _collectionChangedEventHandler;
            }

            if (newItems != null)
            {
                // Groups are appended in enumeration order, so a source of three items yields
                // three groups.
                AddGroups(ribbonTabItem, newItems);
            }
        }

        private void OnGroupTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var rti = AssociatedObject;
            // Nothing is done when no tab item is attached.
            if (rti == null)
                return;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // New groups go at the end of Groups, whatever index the source reports.
                    AddGroups(rti, e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Matches by reference: a group goes when its DataContext is the very object
                    // listed in OldItems. The ToList copy lets Remove change Groups while the
                    // matches are walked, since changing a collection during its own enumeration
                    // throws.
                    foreach (var rgb in rti.Groups.Where(t => e.OldItems.OfType<object>()
                        .Any(i => i == t.DataContext)).ToList())
                    {
                        Remove(rti, rgb);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Replacing an item in the source throws here instead of swapping the group.
                    throw new NotImplementedException(string.Format("'{0}' action is not supported.", e.Action));
                case NotifyCollectionChangedAction.Move:
                    // Moves are ignored, so the group order can drift from the source order.
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Only groups in _index are removed, and items still in the source are not
                    // added back here.
                    foreach (var rgb in _index.ToList())
                    {
                        Remove(rti, rgb);
                    }
                    break;
                default:
                    break;
            }
        }

        private void AddGroups(RibbonTabItem ribbonTabItem, IEnumerable items)
        {
            foreach (var item in items)
            {
                AddGroup(ribbonTabItem, item);
            }
        }

        private void AddGroup(RibbonTabItem ribbonTabItem, object item)
        {
            GenericGroupItem ggi = new GenericGroupItem();
            ggi.DataContext = item;
            // The header bindings use this behavior as Source because the group's DataContext is
            // the data item, not the behavior.
            ggi.SetBinding(System.Windows.Controls.HeaderedItemsControl.HeaderTemplateProperty, new System.Windows.Data.Binding() { Source = this, Path = new PropertyPath("HeaderTemplate"), Mode = System.Windows.Data.BindingMode.OneWay });
            ggi.SetBinding(System.Windows.Controls.HeaderedItemsControl.HeaderTemplateSelectorProperty, new System.Windows.Data.Binding() { Source = this, Path = new PropertyPath("HeaderTemplateSelector"), Mode = System.Windows.Data.BindingMode.OneWay });
            ribbonTabItem.Groups.Add(ggi);
            // Recording the group lets Clear and Reset find it later.
            _index.Add(ggi);
        }

        private void Clear(RibbonTabItem ribbonTabItem)
        {
            if (ribbonTabItem == null)
            {
                throw new ArgumentNullException(nameof(ribbonTabItem));
            }

            // Iterates a copy because Remove deletes from _index itself.
            foreach (var item in _index.ToList())
            {
                Remove(ribbonTabItem, item);
            }
        }

        private void Remove(RibbonTabItem ribbonTabItem, RibbonGroupBox item)
        {
            if (ribbonTabItem == null)
            {
                throw new ArgumentNullException(nameof(ribbonTabItem));
            }

            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // The group leaves the tab and _index together, so _index lists only groups this
            // behavior still has in place.
            ribbonTabItem.Groups.Remove(item);
            _index.Remove(item);
        }
    }
}
