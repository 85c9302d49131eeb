/*
 * Attaches a behaviour to a ScrollViewer through the AutoScroll attached property, and that
 * behaviour drives scrolling from size changes, wheel input and ListBox selection changes when the
 * content holds a ConcertinaControl. Setting the property creates one AutoScrollBehavior per
 * ScrollViewer. On Loaded it adds SizeChanged and PreviewMouseWheel handlers and hands
 * OnListBoxSelectionChanged to the first ConcertinaControl found in the content; on Unloaded it
 * removes those two handlers. When AutoScroll is true, wheel events become manual vertical
 * offsets. A selection change scrolls by an estimated row height, and a size change scrolls a
 * ListBox to its selected or last item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Welvidex.Opentree.Desktop.Common
{
    public class AutoScrollBehavior
    {
        #region private fields...

        /// <summary>
        /// Every ScrollViewer that gets AutoScroll set has one behaviour in this table, which is
        /// released together with the ScrollViewer once it is no longer referenced elsewhere.
        /// </summary>
        private static readonly ConditionalWeakTable<ScrollViewer, AutoScrollBehavior> _scrollViewers = new ConditionalWeakTable<ScrollViewer, AutoScrollBehavior>();
        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;
        /// <summary>
        /// These handlers are kept as fields so that RemoveHandler in OnUnloaded receives the same
        /// delegate instances that OnLoaded added.
        /// </summary>
        private SizeChangedEventHandler _sizeChanged;
        private MouseWheelEventHandler _wheelHandler;
        #endregion

        #region public properties...

        /// <summary>
        /// The default is null. Any change, including one to false, makes AutoScrollPropertyChanged
        /// create the behaviour, but the wheel handling acts only while the value is true.
        /// </summary>
        public static readonly DependencyProperty AutoScrollProperty =
            DependencyProperty.RegisterAttached(
            "AutoScroll",
            typeof(Nullable<bool>),
            typeof(AutoScrollBehavior),
            new PropertyMetadata(default, AutoScrollPropertyChanged));

        public static Nullable<bool> GetAutoScroll(DependencyObject obj) =>
            (Nullable<bool>)obj.GetValue(AutoScrollProperty);

        public static void SetAutoScroll(DependencyObject obj, Nullable<bool> value) =>
            obj.SetValue(AutoScrollProperty, value);
        #endregion

        #region private properties...

        private Nullable<bool> AutoScroll
        {
            get => GetAutoScroll(SelectedScrollViewer);
            set => SetAutoScroll(SelectedScrollViewer, value);
        }

        #endregion

        #region public methods...

        //Update attached and dependent property
        public static void AutoScrollPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            if (sender is ScrollViewer scrollViewer)
            {
                // GetValue returns the existing behaviour if the ScrollViewer already has one, so
                // repeated changes to AutoScroll never add a second set of handlers. Senders that
                // are not ScrollViewers are ignored.
                _scrollViewers.GetValue(scrollViewer, sv => new AutoScrollBehavior(sv));
            }
        }

        #endregion

        #region private methods...

        private ScrollViewer SelectedScrollViewer { get; }

        /// <summary>
        /// Private, so behaviours come only from AutoScrollPropertyChanged. Only Loaded and
        /// Unloaded are hooked here, with handledEventsToo set; the size and wheel handlers wait
        /// for Loaded, when the content is searched.
        /// </summary>
        private AutoScrollBehavior(ScrollViewer selectedScrollViewer)
        {
            SelectedScrollViewer = selectedScrollViewer;
            _sizeChanged = new SizeChangedEventHandler(OnSizeChanged);
            _wheelHandler = new MouseWheelEventHandler(OnPreviewMouseWheel);
            SelectedScrollViewer.AddHandler(FrameworkElement.LoadedEvent, _loaded = new RoutedEventHandler(OnLoaded), true);
            SelectedScrollViewer.AddHandler(FrameworkElement.UnloadedEvent, _unLoaded = new RoutedEventHandler(OnUnloaded), true);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (sender is ScrollViewer scrollViewer)
            {
                scrollViewer.AddHandler(FrameworkElement.SizeChangedEvent, _sizeChanged, true);
                scrollViewer.AddHandler(FrameworkElement.PreviewMouseWheelEvent, _wheelHandler, true);

                // The ConcertinaControl is either the direct content or, when the content is a
                // Panel, the first one GetConcertinaControlEvent finds. Any other content leaves
                // no selection hook.
                if (!(scrollViewer.Content is ConcertinaControl concertinaControl))
                {
                    if (scrollViewer.Content is Panel panelControl)
                    {
                        concertinaControl = GetConcertinaControlEvent(panelControl);

                    }
                    else
                    {
                        concertinaControl = null;
                    }
                }

                if (concertinaControl != null)
                {
                    // This is an assignment, not an addition, so a repeated Loaded replaces the
                    // handler instead of stacking a second one.
                    concertinaControl.OnListBoxSelectionChanged = OnListBoxSelectionChanged;
                }
            }
        }


        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (sender is ScrollViewer scrollViewer)
            {
                // Loaded and Unloaded stay hooked, so the handlers are wired up again if the
                // ScrollViewer is loaded a second time.
                scrollViewer.RemoveHandler(FrameworkElement.SizeChangedEvent, _sizeChanged);
                scrollViewer.RemoveHandler(FrameworkElement.PreviewMouseWheelEvent, _wheelHandler);
            }
        }

        private void OnListBoxSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Nothing happens for a sender that is not a ListBox or for an empty ListBox, which
            // also keeps scrollViewerLocation from dividing by a zero item count.
            if (!(sender is ListBox listBox) || listBox.Items.Count < 1)
            {
                return;
            }

            // Walks up the visual tree from the ListBox to the nearest ScrollViewer ancestor,
            // which need not be the one this behaviour was created for.
            var svr = FindParent<ScrollViewer>(sender as FrameworkElement);
            if (svr == null)
            {
                return;
            }

            var offset = scrollViewerLocation(svr, listBox);
            // NaN means the selection is among the first three items, so the offset stays as it
            // is; the scroll info is still invalidated and the event is still marked handled.
            if (!double.IsNaN(offset))
            {
                svr.ScrollToVerticalOffset(offset);
            }

            svr.InvalidateScrollInfo();

            e.Handled = true;
        }

        /// <summary>
        /// Repeats the content search from OnLoaded on every wheel event, so content swapped after
        /// loading is still seen.
        /// </summary>
        private bool HasConcertinaControl(ScrollViewer scrollViewer)
        {
            if (!(scrollViewer.Content is ConcertinaControl concertinaControl))
            {
                if (scrollViewer.Content is Panel panelControl)
                {
                    concertinaControl = GetConcertinaControlEvent(panelControl);

                }
                else
                {
                    concertinaControl = null;
                }
            }

            return concertinaControl != null;
        }

        private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Returns unless AutoScroll is true; null and false both leave the wheel to the
            // ScrollViewer's own handling.
            if (!AutoScroll.GetValueOrDefault() == true)
            {
                return;
            }

            var svr = sender as ScrollViewer;

            // Also returns when the ScrollViewer holds no ConcertinaControl, or when the element
            // under the mouse has the same DataContext reference as the ScrollViewer, including
            // when both are null.
            if (svr == null || !HasConcertinaControl(svr) || svr.DataContext == GetDataContext(e.OriginalSource))
            {
                return;
            }

            // The delta is subtracted, so a negative delta moves down. Example: offset 100 and
            // delta -120 give 220, which is used if ExtentHeight - ViewportHeight is at least 220;
            // otherwise the view goes to the bottom.
            var newOffset = svr.VerticalOffset - e.Delta;

            if (e.Delta < 0)
            {
                if (newOffset <= svr.ExtentHeight - svr.ViewportHeight)
                {
                    svr.ScrollToVerticalOffset(newOffset);
                }
                else
                {
                    svr.ScrollToBottom();
                }
            }
            else if (svr.VerticalOffset + e.Delta > 0)//(otherwise it locks the listview)
            {
                // A positive delta is applied whenever offset plus delta is above zero; for
                // example, offset 20 and delta 120 request -100. Only a sum of zero or less, as
                // with offset 0 and delta 0, goes to ScrollToTop.
                svr.ScrollToVerticalOffset(newOffset);
            }
            else
            {
                svr.ScrollToTop();
            }

            // Marking the preview event handled also marks the paired MouseWheel event, so the
            // ScrollViewer does not scroll a second time.
            e.Handled = true;
        }


        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var svr = (sender as FrameworkElement).Parent as ScrollViewer;

            if (svr == null)
            {
                return;
            }

            var listBox = (sender as ListBox);

            if (listBox != null)
            {
                // A ListBox sender is scrolled by ScrollTo to its selected item, or to its last
                // item when none is selected.
                ScrollTo(listBox, svr);
            }
            else
            {
                var concertinaControl = sender as ConcertinaControl;

                if (concertinaControl != null)
                {
                    var selectedItem = concertinaControl.ListBox.SelectedItem;
                }
            }

            e.Handled = true;
        }

        private void ScrollTo(ListBox listbox, ScrollViewer scrollViewer)
        {
            // Falls back to the last item when nothing is selected and stops on an empty list. The
            // fallback item then becomes the selection.
            object item = listbox.SelectedItem ?? listbox.Items.Cast<object>().LastOrDefault();
            if (item == null || scrollViewer == null)
            {
                return;
            }

            listbox.SelectedItem = item;
            listbox.ScrollIntoView(item);
            // ContainerFromItem returns null when no container has been generated for the item
            // yet, and a null container counts as not visible.
            var listBoxItem = listbox.ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;

            var fullyOrPatiallyVisible = listBoxItem != null && IsFullyOrPartiallyVisible(listBoxItem, scrollViewer);

            if (fullyOrPatiallyVisible)
            {
                scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset);
                return;
            }

            var verticalOffset = scrollViewer.VerticalOffset;

            // Otherwise the offset steps forward. From 0 it jumps by the viewer's ActualHeight,
            // for example to 400; from any other offset it adds 30, so 120 becomes 150.
            if (verticalOffset == 0)
            {
                verticalOffset = scrollViewer.ActualHeight;
            }
            else
            {
                verticalOffset += 30;
            }

            scrollViewer.ScrollToVerticalOffset(verticalOffset);
        }

        private static bool IsFullyOrPartiallyVisible(FrameworkElement child, FrameworkElement scrollViewer)
        {
            // The child must be a visual descendant of the ScrollViewer, or TransformToAncestor
            // throws.
            var childTransform = child.TransformToAncestor(scrollViewer);
            var childSize = childTransform.TransformBounds(new Rect(new Point(0, 0), child.RenderSize));

            var ownerRect = new Rect(new Point(0, 0), scrollViewer.RenderSize);

            // The item counts as visible when its bounds overlap the viewport.
            return ownerRect.IntersectsWith(childSize);
        }

        /// <summary>
        /// Computes the vertical offset that brings the selected item of the ListBox into view
        /// </summary>
        private static double scrollViewerLocation(ScrollViewer scrollViewer, ListBox listBox)
        {
            // IndexOf gives -1 when nothing is selected, so that case falls under the index < 3
            // check together with the first three items.
            int index = listBox.Items.IndexOf(listBox.SelectedItem);

            if (index < 3)
            {
                return double.NaN;
            }


            // Row height is estimated as ListBox height divided by item count. Example: height 500
            // with 10 items gives 50, and index 6 gives 300. With a 50-high container and a
            // 200-high viewer the result is 50 + 50 + 300 - 200 = 200, which is returned; a
            // 400-high viewer gives 0.
            var elementHight = listBox.ActualHeight / listBox.Items.Count;
            var offset = elementHight * index;

            var element = (FrameworkElement)listBox.ItemContainerGenerator.ContainerFromItem(listBox.SelectedItem);
            var difereneCalculated = (element?.ActualHeight ?? elementHight) + elementHight + offset - scrollViewer.ActualHeight;

            // A result below one estimated row height becomes 0, so the caller scrolls the viewer
            // to the top.
            if (difereneCalculated >= elementHight)
            {
                return difereneCalculated;
            }

            return 0;
        }


        /// <summary>
        /// Depth-first search that returns the first ConcertinaControl in child order. A Panel
        /// child is searched recursively; a ContentControl child matches through its Content, or
        /// through a recursive search when that Content is a Panel. Returns null when nothing
        /// matches.
        /// </summary>
        private ConcertinaControl GetConcertinaControlEvent(Panel panel)
        {
            foreach (var childrenControl in panel.Children)
            {
                ConcertinaControl concertinaControl = childrenControl as ConcertinaControl;

                if (concertinaControl == null)
                {
                    if (childrenControl is Panel childPanel)
                    {
                        concertinaControl = GetConcertinaControlEvent(childPanel);
                    }
                    else if (childrenControl is ContentControl childContentControl)
                    {
                        concertinaControl = childContentControl.Content as ConcertinaControl;

                        if (concertinaControl == null)
                        {
                            if (childContentControl.Content is Panel contentPanel)
                            {
                                concertinaControl = GetConcertinaControlEvent(contentPanel);
                            }
                        }
                    }

                }


                if (concertinaControl != null)
                {
                    return concertinaControl;
                }
            }

            return null;
        }

        /// <summary>
        /// Recurses through visual parents until one is of type T, and returns null at the root.
        /// The child itself is never returned.
        /// </summary>
        private static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parentObject = VisualTreeHelper.GetParent(child);
            if (parentObject == null)
            {
                return null;
            }

            return (parentObject as T) ?? FindParent<T>(parentObject);
        }

        #region Utility Functions

        /// <summary>
        /// Covers both element kinds that carry a DataContext, so wheel events raised from content
        /// elements are compared too; any other source gives null.
        /// </summary>
        private static object GetDataContext(object source)
        {
            if (source is FrameworkElement element)
            {
                return element.DataContext;
            }

            if (source is FrameworkContentElement contentElement)
            {
                return contentElement.DataContext;
            }

            return null;
        }

        #endregion
        #endregion
    }
}
