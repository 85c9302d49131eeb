/*
 * Hosts content in a templated popup and keeps the control's IsOpen in step with the inner
 * PopupEx. The popup closes on Escape, on window deactivation, or when the inner popup closes
 * itself. OnApplyTemplate must run first: it finds the popup part and the owning Window, attaches
 * handlers, links any PopupPositioning strategy, and opens the popup if IsOpen was already set.
 * OpenPopup and ClosePopup are the paths that change state. They run the open and close commands,
 * attach or detach the window key and deactivation handlers, and raise the bubbling open and close
 * events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using ControlzEx;
using Serilog;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    [TemplatePart(Name = Popup, Type = typeof(PopupEx))]
    public class PopupControl : ContentControl
    {
        #region Constants
        private const string Popup = "Popup";
        #endregion

        #region Member properties

        /// <summary>
        /// Set from the template in OnApplyTemplate; until then, IsOpen changes are not acted on.
        /// </summary>
        internal PopupEx InnerPopup
        {
            get;
            private set;
        }

        /// <summary>
        /// First Window found above the control; window-level mouse, key and deactivation handlers
        /// are attached to it.
        /// </summary>
        internal Window ParentWindow
        {
            get;
            private set;
        }
        #endregion

        #region Public properties

        #region Dependency properties

        public static readonly DependencyProperty PositioningProperty
            = DependencyProperty.Register("Positioning", typeof(PopupPositioning), typeof(PopupControl), new PropertyMetadata(null,
                new PropertyChangedCallback((o, e) =>
                {
                    // The previous strategy is always unlinked. The new one is linked only once
                    // the template exists; otherwise OnApplyTemplate links it.
                    var old = e.OldValue as PopupPositioning;
                    old?.Unlink();

                    var parent = (PopupControl)o;
                    if (parent.InnerPopup != null)
                    {
                        var dataContext = e.NewValue as PopupPositioning;
                        dataContext?.Link(parent);
                    }
                })));

        public PopupPositioning Positioning
        {
            get => (PopupPositioning)GetValue(PositioningProperty);
            set => SetValue(PositioningProperty, value);
        }

        public static readonly DependencyProperty IsOpenProperty
            = DependencyProperty.RegisterAttached("IsOpen", typeof(bool), typeof(PopupControl),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    new PropertyChangedCallback((o, e) =>
                    {
                        var parent = (PopupControl)o;
                        var newValue = (bool)e.NewValue;
                        if (parent.InnerPopup == null)
                        {
                            return;
                        }
                        // Inside this callback, IsOpen already holds the new value. Setting it
                        // true opens only if the inner popup is still closed, and setting it false
                        // closes only if the inner popup is still open.
                        if (((!parent.IsOpen || !parent.InnerPopup.IsOpen) && newValue))
                        {
                            parent.OpenPopup();
                        }
                        else if (((parent.IsOpen || parent.InnerPopup.IsOpen)))
                        {
                            if (!newValue)
                            {
                                parent.ClosePopup();
                            }
                        }
                    })));

        public static readonly DependencyProperty ClosedCommandProperty
            = DependencyProperty.Register("ClosedCommand", typeof(ICommand), typeof(PopupControl),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty OpenCommandProperty
            = DependencyProperty.Register("OpenCommand", typeof(ICommand), typeof(PopupControl),
                new FrameworkPropertyMetadata(null));

        #endregion

        #region Properties

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public ICommand OpenCommand
        {
            get => (ICommand)GetValue(OpenCommandProperty);
            set => SetValue(OpenCommandProperty, value);
        }

        public ICommand ClosedCommand
        {
            get => (ICommand)GetValue(ClosedCommandProperty);
            set => SetValue(ClosedCommandProperty, value);
        }
        #endregion

        #region Child events
        public event RoutedEventHandler OnPopupOpen
        {
            add
            {
                AddHandler(OnPopupOpenEvent, value);
            }
            remove
            {
                RemoveHandler(OnPopupOpenEvent, value);
            }
        }

        public event RoutedEventHandler OnPopupClose
        {
            add
            {
                AddHandler(OnPopupCloseEvent, value);
            }
            remove
            {
                RemoveHandler(OnPopupCloseEvent, value);
            }
        }
        #endregion

        #region Routed event args
        public static readonly RoutedEvent OnPopupOpenEvent =
            EventManager.RegisterRoutedEvent("OnPopupOpen", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PopupControl));

        public static readonly RoutedEvent OnPopupCloseEvent =
           EventManager.RegisterRoutedEvent("OnPopupClose", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PopupControl));
        #endregion

        #endregion

        #region Private Variables
        /// <summary>
        /// Arguments handed to OpenCommand for the current open. Its Closing member is invoked and
        /// the field cleared when the popup closes.
        /// </summary>
        private PopupOpenArgs _openArgs;

        private readonly EventHandler _windowDeactivated;
        private readonly MouseButtonEventHandler _windowMouseUp;
        private readonly KeyEventHandler _onPopupContainerPreviewKeyDown;
        private readonly EventHandler _popupClosed;
        /// <summary>
        /// True while the window key and deactivation handlers are attached, so they are added and
        /// removed once per open.
        /// </summary>
        private bool _listeningForDeactivation;
        /// <summary>
        /// Re-entrancy guard: OpenPopup sets IsOpen, whose callback calls OpenPopup again, and this
        /// flag makes that nested call return at once.
        /// </summary>
        private bool _opening;
        #endregion

        static PopupControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PopupControl),
                new FrameworkPropertyMetadata(typeof(PopupControl), FrameworkPropertyMetadataOptions.Inherits));
        }

        public PopupControl()
        {
            // Marks mouse-up events inside the popup's child as handled, as judged by ClickHelper,
            // so window handlers that skip handled events ignore them.
            _windowMouseUp = (sender, e) =>
            {
                if (!IsOpen)
                {
                    return;
                }

                if (ClickHelper.WasElementClicked(e.OriginalSource, InnerPopup.Child))
                {
                    Log.Debug($"{this}: Popup elment was clicked: {Name}");
                    e.Handled = true;
                }
            };

            _onPopupContainerPreviewKeyDown = (sender, e) =>
            {
                if (!IsOpen)
                {
                    return;
                }

                if (e.Key == Key.Escape)
                {
                    Log.Debug($"{this}: Popup escape key pressed: {Name}");
                    ClosePopup();
                }
            };

            // Losing window focus closes the popup. The inner popup's Closed event goes to the
            // same ClosePopup, so both states stay equal.
            _windowDeactivated = (sender, e) =>
            {
                ClosePopup();
            };

            _popupClosed = (s, e) =>
            {
                ClosePopup();
            };
        }

        internal void OpenPopup()
        {
            if (_opening)
            {
                return;
            }

            _opening = true;

            try
            {
                Log.Debug($"{this}: Popup opening: {Name}");
                // Without Positioning the popup opens with no data context.
                var dataContext = Positioning?.GetDataContext();

                // The command runs only if it accepts the data context. It receives PopupOpenArgs
                // carrying a close callback and that context, so the opener can close the popup
                // itself.
                var popupCommand = OpenCommand;
                if (popupCommand != null && popupCommand.CanExecute(dataContext))
                {
                    _openArgs = new PopupOpenArgs(new Action(() =>
                    {
                        ClosePopup();
                    }), dataContext);
                    popupCommand.Execute(_openArgs);
                }

                // Opening may start from either the bindable flag or the inner popup, so both are
                // set, each only when still false.
                if (!IsOpen)
                {
                    IsOpen = true;
                }

                if (!InnerPopup.IsOpen)
                {
                    InnerPopup.IsOpen = true;
                }

                // Attached once per open, matching the detach in ClosePopup.
                if (!_listeningForDeactivation)
                {
                    _listeningForDeactivation = true;
                    ParentWindow.PreviewKeyDown += _onPopupContainerPreviewKeyDown;
                    ParentWindow.Deactivated += _windowDeactivated;
                }

                RaiseEvent(new RoutedEventArgs(OnPopupOpenEvent));
            }
            finally
            {
                // Cleared in finally so an exception from the command cannot block later opens.
                _opening = false;
                Log.Debug($"{this}: Popup open complete");
            }
        }

        internal void ClosePopup()
        {
            // Returns at once when both are already closed, so repeated calls from Escape,
            // deactivation and Closed do nothing more.
            if ((InnerPopup.IsOpen == false) && (IsOpen == false))
            {
                return;
            }

            Log.Debug($"{this}: Popup closing: {Name}");
            _openArgs?.Closing?.Invoke();

            // The close event and ClosedCommand fire only for an open that attached handlers, so a
            // second close in a row does not repeat them. ClosedCommand receives this control.
            if (_listeningForDeactivation)
            {
                _listeningForDeactivation = false;
                ParentWindow.PreviewKeyDown -= _onPopupContainerPreviewKeyDown;
                ParentWindow.Deactivated -= _windowDeactivated;

                RaiseEvent(new RoutedEventArgs(OnPopupCloseEvent));
                if (ClosedCommand?.CanExecute(this) ?? false)
                {
                    ClosedCommand?.Execute(this);
                }
            }

            // The inner popup is closed before IsOpen is cleared, so the IsOpen callback finds
            // both closed and does not call ClosePopup again.
            InnerPopup.IsOpen = false;
            IsOpen = false;

            _openArgs = null;
            Log.Debug($"{this}: Popup closed: {Name}");
        }

        #region Override methods

        /// <summary>
        /// When the control leaves its old parent, this unlinks positioning, removes the window and
        /// popup handlers, and closes any open popup, so a detached control stops reacting to
        /// window input. OnApplyTemplate is where those handlers are attached.
        /// </summary>
        protected override void OnVisualParentChanged(DependencyObject oldParent)
        {
            if (oldParent != null)
            {
                Log.Debug($"{this}: Popup unloaded: {Name}");

                Positioning?.Unlink();

                ParentWindow.RemoveHandler(MouseUpEvent, _windowMouseUp);
                InnerPopup.Closed -= _popupClosed;

                ClosePopup();
            }

            base.OnVisualParentChanged(oldParent);
        }

        public override void OnApplyTemplate()
        {
            Log.Debug($"{this}: Apply popup template: {Name}");
            InnerPopup = (PopupEx)Template.FindName(Popup, this);
            // Walks up from the logical parent and throws if no Window is found, so the control
            // must be hosted in a window before its template is applied.
            ParentWindow = FindRootParent<Window>(Parent as FrameworkElement);

            ParentWindow.AddHandler(MouseUpEvent, _windowMouseUp, false);

            Positioning?.Link(this);
            InnerPopup.Closed += _popupClosed;
            // Honours an IsOpen set before the template existed, which the IsOpen callback could
            // not act on.
            if (IsOpen && !InnerPopup.IsOpen)
            {
                OpenPopup();
            }

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Recursive walk that tries the visual parent first, falling back to the logical Parent
        /// when there is none. It returns the first ancestor of type T and throws
        /// PopupParentElementNotFoundException when the chain ends. For a button in a grid in a
        /// Window, it steps from the button to the grid, then returns the Window.
        /// </summary>
        private static T FindRootParent<T>(DependencyObject element) where T : DependencyObject
        {
            var parent = VisualTreeHelper.GetParent(element);
            if (parent == null)
            {
                parent = (element as FrameworkElement)?.Parent;
            }

            var parentElement = parent as DependencyObject;
            if (parentElement == null)
            {
                throw new PopupParentElementNotFoundException();
            }

            var parentWindow = parentElement as T;
            if (parentWindow == null)
            {
                return FindRootParent<T>(parentElement);
            }

            return parentWindow;
        }
        #endregion
    }
}
