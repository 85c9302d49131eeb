using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A content control that hosts a templated ListBox of IConcertinaControl items and keeps only
    /// the selected item expanded.
    /// </summary>
    public class ConcertinaControl : ContentControl
    {
        private RoutedEventHandler                        _loaded;
        private RoutedEventHandler                        _unLoaded;
        private MouseButtonEventHandler                   _onPreviewMouseUp;
        private SelectionChangedEventHandler              _onSelectionChanged;
        private ListBox                                   _listbox;

        public static readonly DependencyProperty ItemsSourceProperty;
        public static readonly DependencyProperty SelectedItemProperty;
        public static readonly DependencyProperty ItemStyleProperty;
        public static readonly DependencyProperty ItemDataTemplateProperty;

        public Action<object, SelectionChangedEventArgs> OnListBoxSelectionChanged;

        /// <summary>
        /// Gets or sets the item style.
        /// </summary>
        /// <value>The ItemStyle.</value>
        public Style ItemStyle
        {
            get { return (Style)GetValue(ItemStyleProperty); }
            set { SetValue(ItemStyleProperty, value); }
        }
        /// <summary>
        /// Gets or sets the Item DataTemplate.
        /// </summary>
        /// <value>The data template.</value>
        public DataTemplate ItemDataTemplate
        {
            get { return (DataTemplate)GetValue(ItemDataTemplateProperty); }
            set { SetValue(ItemDataTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the items source.
        /// </summary>
        /// <value>The items source.</value>
        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
        /// <summary>
        /// Gets the list box.
        /// </summary>
        /// <value>The list box.</value>
        public ListBox ListBox
        {
            get { return _listbox; }
        }
        static ConcertinaControl()
        {
            // Changes to ItemsSource and SelectedItem both route through the static
            // PropertyChanged callback, which only acts on ItemsSource.
            ItemsSourceProperty = DependencyProperty.RegisterAttached("ItemsSource", typeof(IList), typeof(ConcertinaControl), new FrameworkPropertyMetadata(null, PropertyChanged));

            SelectedItemProperty = DependencyProperty.RegisterAttached("SelectedItem", typeof(object), typeof(ConcertinaControl), new FrameworkPropertyMetadata(null, PropertyChanged));

            // The default Style instance is created once here and is shared by every
            // ConcertinaControl that does not set ItemStyle.
            ItemStyleProperty = DependencyProperty.RegisterAttached("ItemStyle", typeof(Style), typeof(ConcertinaControl), new FrameworkPropertyMetadata(new Style()));

            ItemDataTemplateProperty = DependencyProperty.RegisterAttached("ItemDataTemplate", typeof(DataTemplate), typeof(ConcertinaControl), new FrameworkPropertyMetadata(null));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(ConcertinaControl), new FrameworkPropertyMetadata(typeof(ConcertinaControl), FrameworkPropertyMetadataOptions.Journal));
        }

        /// <inheritdoc />
        public override void OnApplyTemplate()
        {
            // The template part is looked up only once, so a template applied again keeps the
            // first ListBox found.
            if (_listbox == null)
            {
                // The template must contain a ListBox named "_listbox"; otherwise the cast or the
                // later member access throws.
                _listbox = (ListBox)Template.FindName("_listbox", this);
            }

            IsTabStop = false;

            if (ItemDataTemplate != null)
            {
                // ItemDataTemplate is copied only when the template is applied, so a later change
                // to it does not reach the ListBox.
                _listbox.ItemTemplate = ItemDataTemplate;
            }

            // Handlers are registered with handledEventsToo set to true, so they still run when a
            // child marks the event handled. The delegates are kept in fields so the same
            // instances can be removed on unload.
            _listbox.AddHandler(LoadedEvent, _loaded = OnLoaded, true);
            _listbox.AddHandler(UnloadedEvent, _unLoaded = OnUnloaded, true);

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Called when [loaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is ListBox lb)
            {
                // Mouse and selection handlers are attached only once the ListBox is loaded, and
                // they are detached again on unload.
                lb.AddHandler(PreviewMouseUpEvent, _onPreviewMouseUp = OnPreviewMouseUp, true);
                lb.AddHandler(Selector.SelectionChangedEvent, _onSelectionChanged = OnSelectionChanged, true);
            }
        }

        /// <summary>
        /// Called when [unloaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is ListBox lb)
            {
                // The Loaded handler stays, so these handlers come back when the list is loaded
                // again.
                lb.RemoveHandler(PreviewMouseUpEvent, _onPreviewMouseUp);
                lb.RemoveHandler(Selector.SelectionChangedEvent, _onSelectionChanged);
            }
        }

        /// <summary>
        /// Called when [preview mouse up].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private async void OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The clicked element's DataContext identifies the item, so a click anywhere inside an
            // item's visuals selects that item.
            var o = (e.OriginalSource as FrameworkElement)?.DataContext;

            // Clicks on anything that is not an IConcertinaControl item fall through untouched and
            // are not marked handled.
            if (!(o is IConcertinaControl context)) return;

            //Avoid selection flickering if selected item is collapsed
            await Dispatcher.InvokeAsync(() =>
            {
                // Deferring the selection to the dispatcher stops the list from flickering when
                // the clicked item is collapsed. The Contains check ignores DataContexts that
                // belong to other lists.
                if (SelectedItem != context && _listbox.Items.Contains(context))
                    SelectedItem = context;
            });
            // This line runs after the await, by which time routing of the event may already have
            // finished.
            e.Handled = true;
        }

        /// <summary>
        /// Called when [selection changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        private async void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null selection leaves every item's expanded state unchanged.
            if (SelectedItem == null) return;

            await Dispatcher.InvokeAsync(() =>
            {
                // Every entry in Items is cast to IConcertinaControl, so an item of any other type
                // throws here. Only the selected item ends up expanded.
                foreach (IConcertinaControl nav in _listbox.Items) nav.IsExpanded = nav == SelectedItem;

                // When a custom callback is supplied it replaces the default ScrollIntoView call
                // rather than adding to it.
                if (OnListBoxSelectionChanged != null) OnListBoxSelectionChanged(sender, e);

                else _listbox.ScrollIntoView(SelectedItem);
            });

            e.Handled = true;
        }

        public void PropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            switch (e.Property.Name)
            {
                case "ItemsSource":
                    // An ItemsSource set before the template is applied is not copied into the
                    // ListBox here.
                    if (_listbox != null)
                        _listbox.ItemsSource = e.NewValue as IEnumerable;
                    break;
            }
        }

        public static void PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ConcertinaControl v)
                v.PropertyChanged(e);
        }
    }
}
