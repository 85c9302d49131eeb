/*
 * Attached property FixScrolling, for ScrollViewer only, that passes mouse-wheel turns on to the
 * viewer's parent once the viewer can scroll no further in that direction. Setting the property on
 * a viewer creates one ScrollViewerCorrector for it, kept in a static list. The corrector hooks
 * the viewer's Loaded and Unloaded events and, while the viewer is loaded, listens to
 * PreviewMouseWheel. The property value is read on every wheel turn, so turning it off stops
 * forwarding without unhooking anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.Common
{
    public class ScrollViewerCorrector
    {
        private MouseWheelEventHandler _wheelHandler;
        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;

        public static readonly DependencyProperty FixScrollingProperty = DependencyProperty.RegisterAttached(
            "FixScrolling", typeof(bool), typeof(ScrollViewerCorrector),
            new FrameworkPropertyMetadata(false, OnPropertyChanged));

        public static bool GetFixScrolling(DependencyObject obj)
        {
            return (bool) obj.GetValue(FixScrollingProperty);
        }

        public static void SetFixScrolling(DependencyObject obj, bool value)
        {
            obj.SetValue(FixScrollingProperty, value);
        }

        private bool FixScrolling
        {
            get { return GetFixScrolling(SelectedScrollViewer); }
            set { SetFixScrolling(SelectedScrollViewer, value); }
        }

        /// <summary>
        /// One corrector per ScrollViewer; an entry stays in this static list while its viewer is
        /// loaded.
        /// </summary>
        private static readonly List<ScrollViewerCorrector> _scrollViewers = new List<ScrollViewerCorrector>();

        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is ScrollViewer scrollViewer)
            {
                // Any change, to true or false, makes a corrector when this viewer has none in the
                // list; a target that is not a ScrollViewer throws ArgumentException.
                if (!_scrollViewers.Any(v => v.SelectedScrollViewer.Equals(sender)))
                {
                    _scrollViewers.Add(new ScrollViewerCorrector(scrollViewer));
                }
            }
            else
            {
                throw new ArgumentException("The dependency property can only be attached to a ScrollViewer",
                    nameof(sender));
            }
        }

        private ScrollViewer SelectedScrollViewer { get; }

        private ScrollViewerCorrector(ScrollViewer selectedScrollViewer)
        {
            SelectedScrollViewer = selectedScrollViewer;
            SelectedScrollViewer.Loaded += _loaded = OnViewerLoaded;
            SelectedScrollViewer.Unloaded += _unLoaded = OnViewerUnloaded;
            // Every corrected viewer gets its horizontal scroll bar set to Auto.
            SelectedScrollViewer.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        private void OnViewerUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is ScrollViewer view)
            {
                // The Loaded handler stays so a viewer loaded again gets wheel handling back.
                _scrollViewers.Remove(this);
                view.RemoveHandler(UIElement.PreviewMouseWheelEvent, _wheelHandler);
            }
        }

        private void OnViewerLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is ScrollViewer view)
            {
                if (!_scrollViewers.Contains(this))
                {
                    _scrollViewers.Add(this);
                }

                view.AddHandler(UIElement.PreviewMouseWheelEvent,
                    _wheelHandler = HandlePreviewMouseWheel, true);
            }
        }

        private void HandlePreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled && FixScrolling)
            {
                if (sender is ScrollViewer view)
                {
                    // && binds tighter than ||, so the event is forwarded when scrolling up at the
                    // top or down at the bottom. With ExtentHeight 500 and ViewportHeight 200 the
                    // bottom is offset 300, so Delta -120 at offset 300 is forwarded. A Delta of 0
                    // counts as downward.
                    if (e.Delta > 0 && view.VerticalOffset == 0 || 
                        e.Delta <= 0 && view.VerticalOffset >= view.ExtentHeight - view.ViewportHeight)
                    {
                        // Marking the preview handled keeps this viewer from scrolling. A fresh
                        // bubbling MouseWheel copy with this viewer as Source is then raised on
                        // the nearest UIElement above it, so an enclosing scroller can take it.
                        e.Handled = true;
                        var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                        e2.RoutedEvent = UIElement.MouseWheelEvent;
                        e2.Source = sender;
                        var parent = FindParent<UIElement>(sender as DependencyObject);
                        parent.RaiseEvent(e2);
                    }
                }
            }
        }

        private static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            // Climbs the visual tree one step per call and returns null once it passes the root.
            var parent = VisualTreeHelper.GetParent(child);
            if (parent != null)
            {
                if (!(parent is T correctParent))
                {
                    return FindParent<T>(parent);
                }

                return correctParent;
            }

            return null;
        }
    }
}
