/*
 * Keeps a Ribbon's minimized state and an IsPinned flag in step in both directions: a pinned
 * ribbon is shown expanded and an unpinned one minimized. Setting IsPinned expands or minimizes
 * the ribbon through SetMinimized. A change to IsMinimized after the ribbon has loaded schedules a
 * task that writes the new IsPinned and runs PinUpdatedCommand with it. The _updating, _attaching
 * and _windowLoaded flags stop each direction from feeding back into the other and block changes
 * before load.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Fluent;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    public class RibbonPinBehaviour : Behavior<Ribbon>
    {
        /// <summary>
        /// Set only during SetMinimized, so the minimize change it causes is not read back as a new
        /// pin state.
        /// </summary>
        private bool _updating;
        private bool _windowLoaded;
        private bool _attaching;
        private DependencyPropertyChangedEventHandler _isMinimizeChanged;
        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        private DelayedTask _pinUpdatedTask;

        public static readonly DependencyProperty IsPinnedProperty = DependencyProperty.Register(
            "IsPinned", typeof(bool), typeof(RibbonPinBehaviour),
            new PropertyMetadata(false, PinUpdated));

        public static readonly DependencyProperty PinUpdatedCommandProperty =
            DependencyProperty.Register(nameof(PinUpdatedCommand), typeof(ICommand), typeof(RibbonPinBehaviour),
                new PropertyMetadata());

        public bool IsPinned
        {
            get => (bool)GetValue(IsPinnedProperty);
            // Bindings set the value through the dependency property itself, so these guards apply
            // only to code that uses this setter, such as the delayed task.
            set
            {
                if (_updating)
                    return;

                if (!_windowLoaded)
                    return;

                SetValue(IsPinnedProperty, value);
            }
        }

        public ICommand PinUpdatedCommand
        {
            get => (ICommand)GetValue(PinUpdatedCommandProperty);
            set => SetValue(PinUpdatedCommandProperty, value);
        }

        private static void PinUpdated(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RibbonPinBehaviour bhv)
            {
                // Pinned means not minimized: IsPinned becoming true calls SetMinimized(false).
                bhv.SetMinimized(!(bool)e.NewValue);
            }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            _attaching = true;

            var ribbon = AssociatedObject;
            if (ribbon != null)
            {
                _isMinimizeChanged = OnIsMinimizedChanged;
                ribbon.IsMinimized = !IsPinned;

                ribbon.AddHandler(FrameworkElement.LoadedEvent,
                    _loaded = OnLoaded, true);
                ribbon.AddHandler(FrameworkElement.UnloadedEvent,
                    _unLoaded = OnUnloaded, true);
            }

            _attaching = false;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            var ribbon = AssociatedObject;
            if (ribbon != null)
            {
                ribbon.RemoveHandler(FrameworkElement.LoadedEvent, _loaded);
                ribbon.RemoveHandler(FrameworkElement.UnloadedEvent, _unLoaded);
                // Runs the same cleanup as Unloaded: it clears the loaded flag, drops the minimize
                // handler and disposes any pending task.
                _unLoaded(ribbon, null);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is Ribbon ribbon)
            {
                ribbon.IsMinimized = !IsPinned;
                // IsMinimized is synced from IsPinned before the handler is added, so that first
                // sync is not reported as a pin change.
                this.AssociatedObject.IsMinimizedChanged += _isMinimizeChanged;
                _windowLoaded = true;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is Ribbon ribbon)
            {
                _windowLoaded = false;
                ribbon.IsMinimizedChanged -= _isMinimizeChanged;
                _pinUpdatedTask?.Dispose();
            }
        }

        private void OnIsMinimizedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_updating)
                return;

            if (_attaching)
                return;

            if (!_windowLoaded)
                return;

            // Any pending task is cancelled and disposed before a new one is made, so a quick run
            // of changes leaves one live task, for the last change.
            _pinUpdatedTask?.Cancel();
            _pinUpdatedTask?.Dispose();

            _pinUpdatedTask = new DelayedTask((ct) =>
            {
                // Dispatcher.Invoke runs the body on the behavior's dispatcher thread, where its
                // dependency properties can be read and set.
                Dispatcher.Invoke(() =>
                {
                    IsPinned = !AssociatedObject.IsMinimized;

                    // CanExecute is asked with null, while Execute receives the new pin state as a
                    // boxed bool.
                    if (PinUpdatedCommand?.CanExecute(null) == true)
                        PinUpdatedCommand.Execute(IsPinned);
                });
            }, TimeSpan.FromSeconds(1));
        }

        private void SetMinimized(bool state)
        {
            // If the ribbon is not loaded nothing changes, and OnLoaded applies the pin value
            // later.
            _updating = true;
            if (_windowLoaded)
                this.AssociatedObject.IsMinimized = state;

            _updating = false;
        }
    }
}
