/*
 * Builds Ribbon tabs from a bound collection, one GenericTabItem per item with the item as its
 * DataContext. SettemsSource is the single rebuild path: it drops the old subscription, removes
 * the tabs made earlier, subscribes to the new source if it raises change notifications, and adds
 * a tab per item. It runs when ItemsSource changes on an attached behavior, on Loaded with the
 * current source, and on Unloaded with null. OnTabsChanged then applies adds and removes as they
 * happen. Header selector, visibility, contextual group, key tip and active-tab background are
 * bound from this behavior onto each generated tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Fluent;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    public class RibbonTabsBehavior : Behavior<Ribbon>
    {
        /// <summary>
        /// Tabs made by this behavior; Clear removes only these and leaves tabs declared directly
        /// on the ribbon.
        /// </summary>
        private readonly IList<RibbonTabItem> _index = new List<RibbonTabItem>();
        /// <summary>
        /// Protected, as is SettemsSource, so a derived behavior can reuse the same subscription;
        /// keeping the delegate lets -= remove the very instance that was added.
        /// </summary>
        protected NotifyCollectionChangedEventHandler _collectionChangedEventHandler;
        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        /// <summary>
        /// The source currently subscribed to; it is not cleared when SettemsSource receives null.
        /// </summary>
        private INotifyCollectionChanged _notifyCollectionChamged;

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource),
            typeof(IEnumerable), typeof(RibbonTabsBehavior), new PropertyMetadata(null, ItemsSourceChanged));

        public static readonly DependencyProperty HeaderTemplateSelectorProperty =
            DependencyProperty.Register(nameof(HeaderTemplateSelector), typeof(System.Windows.Controls.DataTemplateSelector), typeof(RibbonTabsBehavior),
                new PropertyMetadata());

        /// <summary>
        /// Bound onto each tab, so it hides or shows all generated tabs at once; the default is
        /// Visible.
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register(nameof(Visibility), typeof(Visibility), typeof(RibbonTabsBehavior),
                new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// When set, each generated tab belongs to this contextual group.
        /// </summary>
        public static readonly DependencyProperty GroupProperty =
            DependencyProperty.Register(nameof(Group), typeof(RibbonContextualTabGroup), typeof(RibbonTabsBehavior),
                new PropertyMetadata());

        public static readonly DependencyProperty KeyTipProperty =
            DependencyProperty.Register(nameof(KeyTip), typeof(string), typeof(RibbonTabsBehavior),
                new PropertyMetadata());

        public static readonly DependencyProperty ActiveTabBorderBrushProperty =
            DependencyProperty.Register(nameof(ActiveTabBorderBrush), typeof(Brush), typeof(RibbonTabsBehavior),
                new PropertyMetadata());

        public static readonly DependencyProperty ActiveTabBackgroundProperty =
            DependencyProperty.Register(nameof(ActiveTabBackground), typeof(Brush), typeof(RibbonTabsBehavior),
                new PropertyMetadata());

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public System.Windows.Controls.DataTemplateSelector HeaderTemplateSelector
        {
            get => (System.Windows.Controls.DataTemplateSelector) GetValue(HeaderTemplateSelectorProperty);
            set => SetValue(HeaderTemplateSelectorProperty, value);
        }

        public Visibility Visibility
        {
            get => (Visibility) GetValue(VisibilityProperty);
            set => SetValue(VisibilityProperty, value);
        }

        public RibbonContextualTabGroup Group
        {
            get => (RibbonContextualTabGroup) GetValue(GroupProperty);
            set => SetValue(GroupProperty, value);
        }

        public string KeyTip
        {
            get => (string) GetValue(KeyTipProperty);
            set => SetValue(KeyTipProperty, value);
        }

        public Brush ActiveTabBorderBrush
        {
            get => (Brush)GetValue(ActiveTabBorderBrushProperty);
            set => SetValue(ActiveTabBorderBrushProperty, value);
        }

        public Brush ActiveTabBackground
        {
            get => (Brush)GetValue(ActiveTabBackgroundProperty);
            set => SetValue(ActiveTabBackgroundProperty, value);
        }

        private static void ItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Before OnAttached, AssociatedObject is null and the callback does nothing; OnLoaded
            // applies the source later.
            if (sender is RibbonTabsBehavior bhv && bhv.AssociatedObject != null)
            {
                // Can run before the ribbon is loaded; the tabs are rebuilt again in
                // OnLoaded.
                bhv.SettemsSource(e.NewValue as IEnumerable);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            var ribbon = AssociatedObject;
            if (ribbon != null)
            {
                _collectionChangedEventHandler = OnTabsChanged;
                // handledEventsToo is true, so the handlers run even if an earlier handler marked
                // the event handled.
                ribbon.AddHandler(FrameworkElement.LoadedEvent, 
                    _loaded = OnLoaded, true);
                ribbon.AddHandler(FrameworkElement.UnloadedEvent, 
                    _unLoaded = OnUnloaded, true);
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            var ribbon = AssociatedObject;
            if (ribbon != null)
            {
                ribbon.RemoveHandler(FrameworkElement.LoadedEvent, _loaded);
                ribbon.RemoveHandler(FrameworkElement.UnloadedEvent, _unLoaded);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is Ribbon ribbon)
            {
                // Reading ItemsSource again on each load rebuilds the tabs that Unloaded removed.
                SettemsSource(ItemsSource);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is Ribbon ribbon)
            {
                // Removes every generated tab while ItemsSource stays set for the next Loaded.
                SettemsSource(null);
            }
        }

        private void OnTabsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddTabs(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // A tab goes when its DataContext is the same object reference as an entry in
                    // OldItems. The match checks every tab on the ribbon, not only those in
                    // _index. The ToList copy lets Remove change Tabs during the walk.
                    foreach (var rti in AssociatedObject.Tabs.Where(t => e.OldItems.OfType<object>().Any(i => i == t.DataContext)).ToList())
                    {
                        Remove(rti);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    // Replacing an item in the source throws here instead of swapping the tab.
                    throw new NotImplementedException(string.Format("'{0}' action is not supported.", e.Action));
                case NotifyCollectionChangedAction.Move:
                    // Moves are ignored, and tab order stays as first added.
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // All generated tabs are removed and none are added back, so items the source
                    // still holds get no tabs until the next rebuild.
                    Clear();
                    break;
                default:
                    break;
            }
        }

        protected void SettemsSource(IEnumerable items)
        {
            // Unsubscribing first keeps repeated Loaded events or ItemsSource changes from adding
            // the handler twice.
            if (_notifyCollectionChamged != null)
            {
                _notifyCollectionChamged.CollectionChanged -= _collectionChangedEventHandler;
            }

            // Clear runs even when items is null, which is how Unloaded empties the ribbon.
            Clear();

            if (items != null)
            {
                // A source without change notifications gets tabs for its current items only.
                _notifyCollectionChamged = items as INotifyCollectionChanged;
                if (_notifyCollectionChamged != null)
                    _notifyCollectionChamged.CollectionChanged += _collectionChangedEventHandler;
                // For example, a source with two items adds two tabs at the end of Ribbon.Tabs, in
                // enumeration order.
                AddTabs(items);
            }
        }

        private void AddTabs(IEnumerable items)
        {
            // Add notifications carry NewItems, and a null collection here throws
            // ArgumentNullException.
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            foreach (var item in items)
            {
                AddTab(item);
            }
        }

        private void AddTab(object item)
        {
            GenericTabItem gti = new GenericTabItem();
            gti.DataContext = item;
            // Each binding is one-way with this behavior as Source, because the tab's DataContext
            // is the data item, not the behavior.
            gti.SetBinding(System.Windows.Controls.HeaderedItemsControl.HeaderTemplateSelectorProperty, new System.Windows.Data.Binding() { Source = this, Path = new PropertyPath("HeaderTemplateSelector"), Mode = System.Windows.Data.BindingMode.OneWay });
            gti.SetBinding(UIElement.VisibilityProperty, new System.Windows.Data.Binding() { Source = this, Path = new PropertyPath("Visibility"), Mode = System.Windows.Data.BindingMode.OneWay});
            gti.SetBinding(RibbonTabItem.GroupProperty, new System.Windows.Data.Binding() { Source = this, Path = new PropertyPath("Group"), Mode = System.Windows.Data.BindingMode.OneWay});
            gti.SetBinding(RibbonTabItem.ActiveTabBackgroundProperty, new System.Windows.Data.Binding() { Source = this, Path = new PropertyPath("ActiveTabBackground"), Mode = System.Windows.Data.BindingMode.OneWay});
            gti.SetBinding(RibbonTabItem.KeyTipProperty, new System.Windows.Data.Binding() { Source = this, Path = new PropertyPath("KeyTip"), Mode = System.Windows.Data.BindingMode.OneWay});
            // Uses AssociatedObject directly, so this works only while the behavior is attached.
            AssociatedObject.Tabs.Add(gti);
            _index.Add(gti);
        }

        private void Clear()
        {
            // Walks a copy because Remove deletes from _index.
            foreach (var item in _index.ToList())
            {
                Remove(item);
            }
        }

        private void Remove(RibbonTabItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            // The tab leaves Ribbon.Tabs and _index together, so _index holds only tabs still
            // placed by this behavior.
            AssociatedObject.Tabs.Remove(item);
            _index.Remove(item);
        }
    }
}
