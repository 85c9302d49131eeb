/*
 * Shows a fixed placeholder string inside a PasswordBox until the user first types in it or
 * focuses it. The Placeholder flag is both the setting and the state: OnLoaded writes the
 * placeholder text when the flag is true, and the key and focus handlers act only while it is
 * still true. Attaching hooks only Loaded and Unloaded. Each of the other two handlers unhooks
 * itself after clearing the text once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JetBrains.Annotations;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    public class PasswordControlBehavior : Behavior<PasswordBox>
    {
        /// <summary>
        /// The placeholder is written into Password itself, so the box shows it masked like any
        /// other password text.
        /// </summary>
        private readonly string _placeholderValue = "Password";

        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        private KeyEventHandler _onKeyDown;
        private RoutedEventHandler _onGotFocus;

        [UsedImplicitly]
        public static readonly DependencyProperty PlaceholderProperty = DependencyProperty.Register("Placeholder",
            typeof(bool), typeof(PasswordControlBehavior));

        [UsedImplicitly]
        public bool Placeholder
        {
            get => (bool)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        protected override void OnAttached()
        {
            var control = AssociatedObject;
            if (control != null)
            {
                _onKeyDown = OnKeyDown;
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

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is PasswordBox control)
            {
                // The placeholder is put in once the box has loaded. Key and focus handlers are
                // attached only while the box is loaded, and they are removed again on unload.
                if (Placeholder)
                    control.Password = _placeholderValue;
                control.AddHandler(UIElement.KeyDownEvent, _onKeyDown, true);
                control.AddHandler(UIElement.GotFocusEvent, _onGotFocus, true);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is PasswordBox control)
            {
                control.RemoveHandler(UIElement.KeyDownEvent, _onKeyDown);
                control.RemoveHandler(UIElement.GotFocusEvent, _onGotFocus);
            }
        }

        /// <summary>
        /// The first key press while Placeholder is true empties the box, unhooks this handler and
        /// clears the flag. With the flag cleared, OnGotFocus no longer acts either.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is PasswordBox control && Placeholder)
            {
                control.Password = string.Empty;
                control.RemoveHandler(UIElement.KeyDownEvent, _onKeyDown);
                Placeholder = false;
            }
        }

        /// <summary>
        /// Focus before the box has loaded writes the placeholder again. Focus on a loaded box
        /// clears it and unhooks this handler but leaves Placeholder true, so the next key press
        /// still runs OnKeyDown's clear once.
        /// </summary>
        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is PasswordBox control && Placeholder)
            {
                if (!control.IsLoaded)
                {
                    control.Password = _placeholderValue;
                }
                else
                {
                    control.Password = string.Empty;
                    control.RemoveHandler(UIElement.GotFocusEvent, _onGotFocus);
                }
            }
        }
    }
}
