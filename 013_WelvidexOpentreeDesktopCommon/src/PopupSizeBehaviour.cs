/*
 * Limits the size of a PopupControl's content so that, when the popup opens, the content fits
 * inside a given Container element below the popup. Loaded subscribes to the popup's open and
 * close events, and Unloaded unsubscribes them. Each open recomputes the limits from the current
 * layout. Container and MinHeight are dependency properties, so they can be bound. Their change
 * callback does nothing, so new values take effect on the next open.
 */
using System.Windows;
using JetBrains.Annotations;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    public class PopupSizeBehaviour : Behavior<PopupControl>
    {
        [UsedImplicitly]
        public static readonly DependencyProperty ContainerProperty = DependencyProperty.Register("Container",
            typeof(FrameworkElement), typeof(PopupSizeBehaviour),
            new PropertyMetadata(null, OnPropertyChanged));

        [UsedImplicitly]
        public static readonly DependencyProperty MinHeightProperty = DependencyProperty.Register("MinHeight",
            typeof(double), typeof(PopupSizeBehaviour),
            new PropertyMetadata(50.0d, OnPropertyChanged));

        [UsedImplicitly]
        public FrameworkElement Container
        {
            get => (FrameworkElement)GetValue(ContainerProperty);
            set => SetValue(ContainerProperty, value);
        }

        [UsedImplicitly]
        public double MinHeight
        {
            get => (double)GetValue(MinHeightProperty);
            set => SetValue(MinHeightProperty, value);
        }

        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        private RoutedEventHandler _popupOpen;
        private RoutedEventHandler _popupClose;

        protected override void OnAttached()
        {
            base.OnAttached();

            var control = AssociatedObject;
            if (control != null)
            {
                control.Loaded += _loaded = OnLoaded;
                control.Unloaded += _unLoaded = OnUnloaded;
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            var control = AssociatedObject;
            if (control != null)
            {
                control.Loaded -= _loaded;
                control.Unloaded -= _unLoaded;
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is PopupControl popup)
            {
                popup.OnPopupOpen += _popupOpen = (o, args) =>
                {
                    ResizeToContainer();
                };

                popup.OnPopupClose += _popupClose = (o, args) =>
                {
                };
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is PopupControl popup)
            {
                popup.OnPopupOpen -= _popupOpen;
                popup.OnPopupClose -= _popupClose;
            }
        }

        /// <summary>
        /// Sets MinHeight from the behaviour and MaxWidth to the container's width. MaxHeight is
        /// the space left in the container under the popup: the container height minus the popup's
        /// Y position within the container, its own height and the inner popup's vertical offset.
        /// Example: a container 600 high, a popup at Y 100 that is 30 high, and an offset of 5 give
        /// a MaxHeight of 465.
        /// </summary>
        private void ResizeToContainer()
        {
            if (AssociatedObject.Content is FrameworkElement content)
            {
                // This is the popup's top-left corner in Container coordinates; only its Y value
                // is used.
                var translatePoint = AssociatedObject.TranslatePoint(new Point(0, 0), Container);
                content.MinHeight = MinHeight;
                content.MaxWidth = Container.ActualWidth;
                content.MaxHeight = this.Container.ActualHeight - translatePoint.Y - AssociatedObject.ActualHeight -
                                    AssociatedObject.InnerPopup.VerticalOffset;
            }
        }

        private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
