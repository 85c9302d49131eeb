/*
 * Places a PopupControl's inner popup relative to a target element and closes it when the user
 * clicks outside it. Link stores the parent and one-way binds the inner Popup's placement, target
 * and offsets to this object's dependency properties. It also registers a mouse-down handler on
 * the parent window. Unlink clears those bindings and removes the handler. Both Unlink and the
 * handler rely on the parent stored by Link, so Link must run first. GetDataContext returns the
 * target's data context and falls back to the parent's.
 */
namespace Welvidex.Opentree.Desktop.Common
{
    using System;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Serilog;

    public class PopupControlRelativePositioning : PopupPositioning
    {
        /// <summary>
        /// Created once in the constructor and kept, so the same delegate instance can be passed to
        /// both AddHandler and RemoveHandler.
        /// </summary>
        private readonly MouseButtonEventHandler _clickHandler;
        /// <summary>
        /// Set by Link and null until then.
        /// </summary>
        private PopupControl _parent;

        /// <summary>
        /// Registered as an attached property but read through the instance wrappers below. It
        /// defaults to Center and binds two-way by default.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty =
            DependencyProperty.RegisterAttached(
                nameof(Placement),
                typeof(PlacementMode),
                typeof(PopupControlRelativePositioning),
                new FrameworkPropertyMetadata(PlacementMode.Center,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Defaults to null. While it is null, GetDataContext uses the parent's data context.
        /// </summary>
        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.RegisterAttached(
                nameof(PlacementTarget),
                typeof(FrameworkElement),
                typeof(PopupControlRelativePositioning),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.RegisterAttached(
                nameof(HorizontalOffset),
                typeof(double),
                typeof(PopupControlRelativePositioning),
                new FrameworkPropertyMetadata(0.0d));

        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.RegisterAttached(
                nameof(VerticalOffset),
                typeof(double),
                typeof(PopupControlRelativePositioning),
                new FrameworkPropertyMetadata(0.0d));

        public PopupControlRelativePositioning()
        {
            // Ignores clicks while both the PopupControl and its inner Popup are closed.
            // Otherwise, a click that lands outside marks the event handled and closes the popup,
            // and handling it stops ordinary handlers from acting on that click.
            _clickHandler = (o, s) =>
            {
                if (!_parent.IsOpen
                    && !_parent.InnerPopup.IsOpen)
                {
                    return;
                }

                // A right click counts as inside when it is under the Popup element itself. Any
                // other button is tested against the Popup's Child instead.
                if (s.RightButton == MouseButtonState.Pressed)
                {
                    if (!ClickHelper.WasElementClicked(s.OriginalSource, _parent.InnerPopup))
                    {
                        Log.Debug($"{this}: Popup wasn't clicked: {_parent.Name}");
                        s.Handled = true;
                        _parent.ClosePopup();
                    }
                }
                else if (!ClickHelper.WasElementClicked(s.OriginalSource, _parent.InnerPopup.Child))
                {
                    Log.Debug($"{this}: Popup wasn't clicked: {_parent.Name}");
                    s.Handled = true;
                    _parent.ClosePopup();
                }
            };
        }

        public PlacementMode Placement
        {
            get => (PlacementMode)GetValue(PlacementProperty);

            set => SetValue(PlacementProperty, value);
        }

        public FrameworkElement PlacementTarget
        {
            get => (FrameworkElement)GetValue(PlacementTargetProperty);

            set => SetValue(PlacementTargetProperty, value);
        }

        public double HorizontalOffset
        {
            get => (double)GetValue(HorizontalOffsetProperty);

            set => SetValue(HorizontalOffsetProperty, value);
        }

        public double VerticalOffset
        {
            get => (double)GetValue(VerticalOffsetProperty);

            set => SetValue(VerticalOffsetProperty, value);
        }

        public override void Link(PopupControl parent)
        {
            _parent = parent ?? throw new ArgumentNullException(nameof(parent));

            Log.Debug($"{this}: Linking behaviour: {_parent.Name}");

            // The bindings run one way from this object, so later changes to Placement,
            // PlacementTarget or the offsets reach the inner Popup. They replace any local values
            // set directly on those Popup properties.
            parent.InnerPopup.SetBinding(Popup.HorizontalOffsetProperty, new Binding
            {
                Source = this,
                Path = new PropertyPath(nameof(HorizontalOffset)),
                Mode = BindingMode.OneWay
            });

            parent.InnerPopup.SetBinding(Popup.VerticalOffsetProperty, new Binding
            {
                Source = this,
                Path = new PropertyPath(nameof(VerticalOffset)),
                Mode = BindingMode.OneWay
            });

            parent.InnerPopup.SetBinding(Popup.PlacementTargetProperty, new Binding
            {
                Source = this,
                Path = new PropertyPath(nameof(PlacementTarget)),
                Mode = BindingMode.OneWay
            });

            parent.InnerPopup.SetBinding(Popup.PlacementProperty, new Binding
            {
                Source = this,
                Path = new PropertyPath(nameof(Placement)),
                Mode = BindingMode.OneWay
            });

            // handledEventsToo is true, so the handler also sees mouse-downs that controls inside
            // the window have already handled. Without it, clicks on such controls would not close
            // the popup.
            _parent.ParentWindow.AddHandler(UIElement.MouseDownEvent, _clickHandler, true);
        }

        /// <summary>
        /// Clears exactly the four bindings and the handler that Link added, using the stored
        /// parent. The parent reference is kept afterwards.
        /// </summary>
        public override void Unlink()
        {
            Log.Debug($"{this}: Unlink behaviour: {_parent.Name}");

            BindingOperations.ClearBinding(_parent.InnerPopup, Popup.HorizontalOffsetProperty);
            BindingOperations.ClearBinding(_parent.InnerPopup, Popup.VerticalOffsetProperty);
            BindingOperations.ClearBinding(_parent.InnerPopup, Popup.PlacementTargetProperty);
            BindingOperations.ClearBinding(_parent.InnerPopup, Popup.PlacementProperty);

            _parent.ParentWindow.RemoveHandler(UIElement.MouseDownEvent, _clickHandler);
        }

        /// <summary>
        /// Uses the placement target's DataContext when a target is set and its context is
        /// non-null, and the parent's otherwise.
        /// </summary>
        public override object GetDataContext() => PlacementTarget?.DataContext ?? _parent.DataContext;
    }
}
