/*
 * Fills a Fluent ApplicationMenu from an IApplicationMenu source and lets clicks on its items run
 * their commands. Attaching subscribes only to Loaded and Unloaded. Loaded adds the focus and
 * mouse handlers and pushes the current source into the menu, and Unloaded removes those handlers
 * again. Later changes to ItemsSource reach the menu through the property-changed callback, but
 * only while a menu is attached. Handlers are added with handledEventsToo set, so they still run
 * after the menu's own controls have handled the event.
 */
using System.Windows;
using System.Windows.Input;
using Fluent;
using JetBrains.Annotations;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    public class ApplicationMenuBehaviour : Behavior<ApplicationMenu>
    {
        [UsedImplicitly]
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource",
            typeof(IApplicationMenu), typeof(ApplicationMenuBehaviour),
            new FrameworkPropertyMetadata(null, OnValueChanged));

        [UsedImplicitly]
        public IApplicationMenu ItemsSource
        {
            get => (IApplicationMenu)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Each handler delegate is stored so that removal passes the same instance that was added.
        /// </summary>
        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        private RoutedEventHandler _onGotFocus;
        private MouseButtonEventHandler _onPreviewMouseLeftButtonDown;

        protected override void OnAttached()
        {
            var control = AssociatedObject;
            if (control != null)
            {
                _onPreviewMouseLeftButtonDown = OnPreviewMouseLeftButtonDown;
                _onGotFocus = OnGotFocus;
                control.AddHandler(FrameworkElement.LoadedEvent, _loaded = OnLoaded, true);
                control.AddHandler(FrameworkElement.UnloadedEvent, _unLoaded = OnUnloaded, true);
            }

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            var control = AssociatedObject;
            if (control != null)
            {
                control.RemoveHandler(FrameworkElement.LoadedEvent, _loaded);
                control.RemoveHandler(FrameworkElement.UnloadedEvent, _unLoaded);
            }

            base.OnDetaching();
        }

        /// <summary>
        /// ItemsSource may be null here; both lines then clear the menu.
        /// </summary>
        private void ItemsSourceChanged(ApplicationMenu menu)
        {
            menu.ItemsSource = ItemsSource?.MenuItems;
            menu.RightPaneContent = ItemsSource?.RightPaneContent;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is ApplicationMenu menu)
            {
                menu.AddHandler(UIElement.GotFocusEvent, _onGotFocus, true);
                menu.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, _onPreviewMouseLeftButtonDown, true);
                // Copying the source in on every load also covers a value that was set before the
                // behaviour was attached.
                ItemsSourceChanged(menu);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is ApplicationMenu menu)
            {
                menu.RemoveHandler(UIElement.GotFocusEvent, _onGotFocus);
                menu.RemoveHandler(UIElement.PreviewMouseLeftButtonDownEvent, _onPreviewMouseLeftButtonDown);
            }
        }

        /// <summary>
        /// This is the static callback from the property metadata. It forwards to the instance
        /// overload, which can reach AssociatedObject.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ApplicationMenuBehaviour control)
            {
                control.OnValueChanged(e);
            }
        }

        private void OnValueChanged(DependencyPropertyChangedEventArgs e)
        {
            var behavior = AssociatedObject;
            // With no attached menu the change is dropped here, and OnLoaded applies the value
            // later.
            if (behavior != null)
            {
                var name = e.Property.Name;
                switch (name)
                {
                    case "ItemsSource":
                        ItemsSourceChanged(behavior);
                        break;
                }
            }
        }

        /// <summary>
        /// Runs on preview, before the item itself handles the press, and only while the drop-down
        /// is open. The clicked element's DataContext decides the action. If it is an
        /// IAppicationMenuItem whose Command accepts the item as parameter, the command runs with
        /// that item and the drop-down closes. Any other press passes through unchanged.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ApplicationMenu menu && menu.IsDropDownOpen)
            {
                if (GetDataContext(e.OriginalSource) is IAppicationMenuItem target)
                {
                    if (target.Command?.CanExecute(target) == true)
                    {
                        target.Command.Execute(target);
                        menu.IsDropDownOpen = false;
                    }
                }
            }
        }

        /// <summary>
        /// FrameworkElement and FrameworkContentElement both carry a DataContext but share no base
        /// class that exposes it, so each is tried in turn. Any other source gives null.
        /// </summary>
        private object GetDataContext(object source)
        {
            var frameworkElement = source as FrameworkElement;
            if (frameworkElement != null)
            {
                return frameworkElement.DataContext;
            }

            var frameworkContentElement = source as FrameworkContentElement;
            if (frameworkContentElement != null)
            {
                return frameworkContentElement.DataContext;
            }

            return null;
        }

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Focus arriving anywhere in the menu is handed to ItemsSource.SetFocus. The menu is
            // disabled for the length of that call and enabled again afterwards.
            if (sender is UIElement menu)
            {
                menu.IsEnabled = false;
                ItemsSource.SetFocus();
                menu.IsEnabled = true;
            }
        }
    }
}
