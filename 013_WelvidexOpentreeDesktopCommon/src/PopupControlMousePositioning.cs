/*
 * Positions a PopupControl at the mouse pointer over an associated control and opens it on
 * right-click, acting like a context menu. Link binds the popup's placement target to
 * AssociatedControl in Relative mode and hooks one MouseDown handler on the parent window; Unlink
 * reverses both. The handler closes the popup on clicks outside it and opens it on right-clicks
 * inside the associated control at the click point. It also stores the clicked element's data
 * context, which PopupControl reads through GetDataContext before running its open command.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Serilog;

namespace Welvidex.Opentree.Desktop.Common
{
    public class PopupControlMousePositioning : PopupPositioning
    {
        public FrameworkElement AssociatedControl
        {
            get => (FrameworkElement)GetValue(AssociatedControlProperty);
            set => SetValue(AssociatedControlProperty, value);
        }

        public static readonly DependencyProperty AssociatedControlProperty =
            DependencyProperty.Register("AssociatedControl", typeof(object), typeof(PopupControlMousePositioning), new PropertyMetadata(null));

        /// <summary>
        /// Identifies this instance in verbose log lines only.
        /// </summary>
        private readonly Guid _id;
        /// <summary>
        /// Starts at MinValue, so the first right-click is never debounced.
        /// </summary>
        private DateTime _lastOpened = DateTime.MinValue;
        private readonly MouseButtonEventHandler _rightClickHandler;
        private PopupControl _parent;
        private object _dataContext;
        private object _syncLock = new Object();
        public PopupControlMousePositioning()
        {
            _id = Guid.NewGuid();

            _rightClickHandler = (o, e) =>
            {
                lock (_syncLock)
                {
                    var source = e.OriginalSource;

                    var leftButton = e.LeftButton;
                    var rightButton = e.RightButton;

                    Log.Verbose($"{this}: Mouse down {_parent.Name} {_id}");
                    // A left press outside the popup's child closes an open popup and drops the
                    // stored data context.
                    if (_parent.IsOpen && (leftButton == MouseButtonState.Pressed) &&
                        (!WasElementClicked(source, _parent.InnerPopup.Child)))
                    {
                        Log.Verbose($"{this}: Closing {_parent.Name} popup, left click outside of area");
                        e.Handled = true;
                        _parent.ClosePopup();
                        _dataContext = null;
                        return;
                    }

                    // Past this point only right presses matter; other presses return without
                    // being handled.
                    if (rightButton != MouseButtonState.Pressed)
                    {
                        Log.Verbose($"{this}: {_parent.Name} Filtering right click");
                        return;
                    }

                    // Right-clicks outside the associated control close an open popup but never
                    // open one.
                    if (!WasElementClicked(source, AssociatedControl))
                    {
                        if (_parent.IsOpen)
                        {
                            Log.Verbose($"{this}: Closing {_parent.Name} popup, click outside of area");
                            e.Handled = true;
                            _parent.ClosePopup();
                            _dataContext = null;
                        }

                        Log.Verbose($"{this}: Cannot open {_parent.Name} popup clicked outside associated control");
                        return;
                    }

                    Log.Verbose($"{this}: Right click.. open {_parent.Name} popup");
                    e.Handled = true;
                    var now = DateTime.Now;
                    var sinceLastElement = now.Subtract(_lastOpened);
                    Log.Verbose($"{this}: {now.Ticks} {_lastOpened.Ticks} {sinceLastElement.TotalMilliseconds}");
                    // Right-clicks within 500 ms of the last accepted open are handled but
                    // ignored. With opens at 10.0 s and 10.4 s, the second is dropped; the window
                    // restarts only when an open goes through.
                    if (sinceLastElement.TotalMilliseconds <= 500)
                    {
                        return;
                    }
                    _lastOpened = now;
                    // The position is relative to the associated control, matching the Relative
                    // placement set in Link. The data context is captured before OpenPopup reads
                    // it.
                    var position = e.GetPosition(AssociatedControl);
                    UpdateDataContext(source);
                    _parent.InnerPopup.VerticalOffset = position.Y;
                    _parent.InnerPopup.HorizontalOffset = position.X;
                    // Width is NaN when unset. With a fixed width, the popup shifts right by it,
                    // so a click at (40, 25) with Width 120 gives a horizontal offset of 160 and a
                    // vertical offset of 25.
                    if (!double.IsNaN(_parent.Width))
                    {
                        _parent.InnerPopup.HorizontalOffset += _parent.Width;
                    }
                    Log.Verbose($"{this}: Open {_parent.Name} popup complete");
                    _parent.OpenPopup();
                }
            };
        }

        /// <summary>
        /// Uses the clicked element's DataContext for FrameworkElement or FrameworkContentElement
        /// sources, and otherwise the source object itself. Returns whether the stored context is
        /// non-null.
        /// </summary>
        private bool UpdateDataContext(object element)
        {
            var s = element as FrameworkElement;
            if (s != null)
            {
                _dataContext = s.DataContext;
            }
            else
            {
                var fs = element as FrameworkContentElement;
                if (fs != null)
                {
                    _dataContext = fs.DataContext;
                }
                else
                {
                    _dataContext = element;
                }
            }

            return _dataContext != null;
        }

        /// <summary>
        /// True when the source is the element itself or the element appears along its
        /// GetParentObject chain; null arguments throw.
        /// </summary>
        private bool WasElementClicked(Object clickSource, UIElement frameworkElement)
        {
            if (clickSource == null)
            {
                throw new ArgumentNullException(nameof(clickSource));
            }
            if (frameworkElement == null)
            {
                throw new ArgumentNullException(nameof(frameworkElement));
            }

            if (clickSource == frameworkElement)
            {
                return true;
            }

            var clickedElement = clickSource as DependencyObject;
            if (clickedElement != null)
            {
                var parent = clickedElement.GetParentObject();

                while (parent != null)
                {
                    if (parent == frameworkElement)
                        return true;

                    parent = parent.GetParentObject();
                }
            }
            return false;
        }

        /// <summary>
        /// Needs the parent's InnerPopup and ParentWindow, which PopupControl has set before it
        /// calls Link.
        /// </summary>
        public override void Link(PopupControl parent)
        {
            _parent = parent ?? throw new ArgumentNullException(nameof(parent));
            _parent.InnerPopup.Placement = PlacementMode.Relative;
            _parent.InnerPopup.SetBinding(Popup.PlacementTargetProperty, new Binding()
            {
                Source = this,
                Path = new PropertyPath(nameof(AssociatedControl)),
                Mode = BindingMode.OneWay
            });

            // Registered with handledEventsToo true, so clicks that controls already handled still
            // open or close the popup.
            _parent.ParentWindow.AddHandler(UIElement.MouseDownEvent, _rightClickHandler, true);
        }

        /// <summary>
        /// Detaches from whichever PopupControl was last linked.
        /// </summary>
        public override void Unlink()
        {
            BindingOperations.ClearBinding(_parent.InnerPopup, Popup.PlacementTargetProperty);
            _parent.ParentWindow.RemoveHandler(UIElement.MouseDownEvent, _rightClickHandler);
        }

        public override object GetDataContext()
        {
            return _dataContext;
        }
    }
}
