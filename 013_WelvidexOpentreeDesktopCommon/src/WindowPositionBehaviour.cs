/*
 * Restores a window's position and size from bindable values when the window loads, and reports
 * later moves and resizes back. On Loaded the stored MinWidth, MinHeight, Position and Dimensions
 * are applied before the LocationChanged and SizeChanged handlers are attached. Each move or
 * resize in the Normal window state replaces a pending one-second DelayedTask. That task updates
 * Position or Dimensions on the dispatcher and runs the matching command. The _updating,
 * _attaching and _windowLoaded flags keep writes coming from the bound values from being reported
 * back as user changes.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Windows;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Restores and reports the position and dimensions of a window.
    /// </summary>
    public class WindowPositionBehaviour : Behavior<Window>
    {
        #region Fields

        /// <summary>
        /// True only while a property-changed callback is writing Left, Top, Width or Height.
        /// During that time the handlers and the CLR setters ignore everything.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// Set at the end of the Loaded handler. Until then the callbacks and setters do nothing,
        /// so values bound before load take effect only through the Loaded handler.
        /// </summary>
        private bool _windowLoaded;
        /// <summary>
        /// True only while the Loaded and Unloaded handlers are being added in OnAttached.
        /// </summary>
        private bool _attaching;
        private readonly RoutedEventHandler _windowLoadedEventHandler;
        private readonly RoutedEventHandler _windowUnLoadedEventHandler;
        private readonly EventHandler _locationChangedEventHandler;
        private readonly SizeChangedEventHandler _sizeChangedEventHandler;
        /// <summary>
        /// The pending delayed report for each kind of change. It is replaced on every event and
        /// disposed on unload.
        /// </summary>
        private DelayedTask _sizeChangedTask;
        private DelayedTask _locationChangedTask;

        #endregion

        #region Properties

        /// <summary>
        /// The default size of 0×0 is applied on load as it stands, so the window's MinWidth and
        /// MinHeight decide its size until a real value is bound.
        /// </summary>
        public static readonly DependencyProperty DimensionsProperty = DependencyProperty.Register("Dimensions", typeof(Size), typeof(WindowPositionBehaviour),
            new PropertyMetadata(new Size(0, 0), DimensionsChanged));

        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position", typeof((double left, double top)), typeof(WindowPositionBehaviour),
            new PropertyMetadata(new ValueTuple<double, double>(0, 0), PositionChanged));

        public static readonly DependencyProperty PositionChangedCommandProperty = DependencyProperty.Register("PositionChangedCommand", typeof(ICommand), typeof(WindowPositionBehaviour),
            new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty DimensionsChangedCommandProperty = DependencyProperty.Register("DimensionsChangedCommand", typeof(ICommand), typeof(WindowPositionBehaviour),
            new PropertyMetadata(default(ICommand)));

        public static readonly DependencyProperty MinWidthProperty = DependencyProperty.Register("MinWidth", typeof(double), typeof(WindowPositionBehaviour),
            new PropertyMetadata(default(double)));

        public static readonly DependencyProperty MinHeightProperty = DependencyProperty.Register("MinHeight", typeof(double), typeof(WindowPositionBehaviour), new PropertyMetadata(default(double)));

        /// <summary>
        /// These CLR setter guards apply only to code that goes through the property. A binding
        /// writes through SetValue and skips them, leaving the changed callbacks' own _windowLoaded
        /// check to do the work.
        /// </summary>
        public Size Dimensions
        {
            get => (Size)GetValue(DimensionsProperty);
            set
            {
                if (_updating)
                {
                    return;
                }

                if (!_windowLoaded)
                {
                    return;
                }

                SetValue(DimensionsProperty, value);
            }
        }

        public (double left, double top) Position
        {
            get => ((double left, double top))GetValue(PositionProperty);
            set
            {
                if (_updating)
                {
                    return;
                }

                if (!_windowLoaded)
                {
                    return;
                }

                SetValue(PositionProperty, value);
            }
        }

        public double MinWidth
        {
            get => (double)GetValue(MinWidthProperty);
            set => SetValue(MinWidthProperty, value);
        }

        public double MinHeight
        {
            get => (double)GetValue(MinHeightProperty);
            set => SetValue(MinHeightProperty, value);
        }
        public ICommand PositionChangedCommand
        {
            get => (ICommand)GetValue(PositionChangedCommandProperty);
            set => SetValue(PositionChangedCommandProperty, value);
        }
        public ICommand DimensionsChangedCommand
        {
            get => (ICommand)GetValue(DimensionsChangedCommandProperty);
            set => SetValue(DimensionsChangedCommandProperty, value);
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowPositionBehaviour" /> class.
        /// </summary>
        public WindowPositionBehaviour()
        {
            // LocationChanged handler. Every guard must pass before a report is scheduled, and
            // moves while the window is maximised or minimised are never reported.
            _locationChangedEventHandler = (o, s) =>
            {
                if (_updating)
                {
                    return;
                }

                if (_attaching)
                {
                    return;
                }

                if (!_windowLoaded)
                {
                    return;
                }

                if (AssociatedObject.WindowState != WindowState.Normal)
                {
                    return;
                }

                // Cancelling and disposing the previous task before creating a new one leaves only
                // the latest move pending. Five moves within a second therefore end in one report
                // of the final position.
                _locationChangedTask?.Cancel();
                _locationChangedTask?.Dispose();
                _locationChangedTask = new DelayedTask(ct =>
                {
                    Dispatcher.Invoke(() =>
                    {
                        // Runs on the dispatcher because the delayed work may run off the UI
                        // thread while Left and Top belong to the window's thread. The new
                        // Position is then passed to the command.
                        Position = (AssociatedObject.Left, AssociatedObject.Top);
                        if (PositionChangedCommand?.CanExecute(Position) == true)
                        {
                            PositionChangedCommand?.Execute(Position);
                        }
                    });
                }, TimeSpan.FromSeconds(1));
            };

            _sizeChangedEventHandler = (o, s) =>
            {
                if (_updating)
                {
                    return;
                }

                if (_attaching)
                {
                    return;
                }

                if (!_windowLoaded)
                {
                    return;
                }

                if (AssociatedObject.WindowState != WindowState.Normal)
                {
                    return;
                }

                _sizeChangedTask?.Cancel();
                _sizeChangedTask?.Dispose();

                _sizeChangedTask = new DelayedTask(ct =>
                {
                    Dispatcher.Invoke(() =>
                    {
                        Dimensions = s.NewSize;
                        if (DimensionsChangedCommand?.CanExecute(Dimensions) == true)
                        {
                            DimensionsChangedCommand?.Execute(Dimensions);
                        }
                    });
                }, TimeSpan.FromSeconds(1));
            };

            // Minimums are set before Width and Height, so a stored size smaller than the minimum
            // still shows at the minimum. For example, Dimensions of 0×0 with MinWidth 800 gives a
            // window 800 wide.
            _windowLoadedEventHandler = (o, s) =>
            {
                if (o is Window window)
                {
                    window.MinHeight = MinHeight;
                    window.MinWidth = MinWidth;
                    window.Left = Position.left;
                    window.Top = Position.top;
                    window.Height = Dimensions.Height;
                    window.Width = Dimensions.Width;

                    // Called after position and size are applied and before the change handlers
                    // are attached, so any move it makes is not reported.
                    window.UpdateScreenPosition();
                    
                    window.LocationChanged += _locationChangedEventHandler;
                    window.AddHandler(FrameworkElement.SizeChangedEvent, _sizeChangedEventHandler, true);

                    // Set last, so nothing above, including any events the assignments raise, is
                    // treated as a user change.
                    _windowLoaded = true;
                }
            };

            // Disposes any pending reports without running them, so a move made just before
            // unloading is not reported.
            _windowUnLoadedEventHandler = (o, s) =>
            {
                if (o is Window window)
                {
                    window.LocationChanged -= _locationChangedEventHandler;
                    window.RemoveHandler(FrameworkElement.SizeChangedEvent, _sizeChangedEventHandler);

                    _sizeChangedTask?.Dispose();
                    _sizeChangedTask = null;
                    _locationChangedTask?.Dispose();
                    _locationChangedTask = null;
                }
            };
        }

        #endregion

        #region Methods

        protected override void OnAttached()
        {
            var associatedObject = AssociatedObject;
            if (associatedObject != null)
            {
                _attaching = true;
                associatedObject.AddHandler(FrameworkElement.LoadedEvent, _windowLoadedEventHandler, true);
                associatedObject.AddHandler(FrameworkElement.UnloadedEvent, _windowUnLoadedEventHandler, true);
                _attaching = false;
            }

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            var associatedObject = AssociatedObject;
            if (associatedObject != null)
            {
                associatedObject.RemoveHandler(FrameworkElement.LoadedEvent, _windowLoadedEventHandler);
                associatedObject.RemoveHandler(FrameworkElement.UnloadedEvent, _windowUnLoadedEventHandler);
                // Called with null event arguments; the handler uses only the sender, so this
                // drops the pending tasks and the window handlers on detach.
                _windowUnLoadedEventHandler(associatedObject, null);
            }

            base.OnDetaching();
        }

        private static void DimensionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behaviour = (WindowPositionBehaviour)d;
            if (!behaviour._windowLoaded)
            {
                return;
            }

            // The flag is held across both assignments so that a SizeChanged or LocationChanged
            // raised synchronously by them is ignored rather than reported.
            behaviour._updating = true;
            var newDimensions = (Size)e.NewValue;
            behaviour.AssociatedObject.Height = newDimensions.Height;
            behaviour.AssociatedObject.Width = newDimensions.Width;
            behaviour._updating = false;
        }

        private static void PositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behaviour = (WindowPositionBehaviour)d;
            if (!behaviour._windowLoaded)
            {
                return;
            }

            behaviour._updating = true;
            var newPositionTuple = ((double, double))e.NewValue;
            behaviour.AssociatedObject.Left = newPositionTuple.Item1;
            behaviour.AssociatedObject.Top = newPositionTuple.Item2;
            behaviour._updating = false;
        }

        #endregion
    }
}
