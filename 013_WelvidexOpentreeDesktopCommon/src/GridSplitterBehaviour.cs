/*
 * Keeps two grid columns on either side of a GridSplitter sized within their minimum widths, and
 * reports their widths through a command. Attaching only hooks Loaded and Unloaded. On load the
 * behaviour maps each non-splitter child of the parent Grid by column index, binds the two
 * neighbouring columns into its LeftColumn and RightColumn objects, and subscribes to drag,
 * visibility and size events, which it removes again on unload. Drags, child width changes and
 * width changes of the nearest ContentControl ancestor all feed the two column objects. Each
 * resize or drag end restarts a delayed report of both panel widths to PanelSizeChangedCommand.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    //To make it work we need to set the sizes of our columns as a Star size
    //the splitter will then set the ColumnWidth to the maxWidth of the column to allow it to be resized
    //when the column is closed we take note of the maxWidth of the column and set it back to Auto or to the
    //original size we had set it to, then set the width to 0, this will allow us to open back to our original state.
    //Issues, if the minWidth of a column is longer then the space your trying to make it occupy when closed it will not close
    //causing a empty space in the column.
    //NOTES:
    // close at min width option for Children, keeps the Content Control inline with the splitter.

    public class GridSplitterBehaviour : Behavior<GridSplitter>
    {
        /// <summary>
        /// Receives the (index, panelWidth) tuple built by FirePanelSizeCommand for each column
        /// after a resize or drag end; when it is null nothing is reported.
        /// </summary>
        public static readonly DependencyProperty PanelSizeChangedCommandProperty =
            DependencyProperty.Register(
                "PanelSizeChangedCommand",
                typeof(ICommand),
                typeof(GridSplitterBehaviour),
                new PropertyMetadata(null));

        /// <summary>
        /// Desired width for the left panel. Before the splitter loads, _left is null, so the
        /// callback does nothing and FindColumnOnLeftAndRight applies the value instead. Zero or
        /// less on a Star column means no desired width.
        /// </summary>
        public static readonly DependencyProperty DesiredLeftWidthProperty =
            DependencyProperty.Register(
                "DesiredLeftWidth",
                typeof(int),
                typeof(GridSplitterBehaviour),
                new PropertyMetadata(0, (s, e) =>
                {
                    if (s is GridSplitterBehaviour grid)
                    {
                        grid._left?.SetDesiredPanelWidth((int)e.NewValue);
                    }
                }));

        /// <summary>
        /// Same as DesiredLeftWidth, for the column after the splitter.
        /// </summary>
        public static readonly DependencyProperty DesiredRightWidthProperty =
            DependencyProperty.Register(
                "DesiredRightWidth",
                typeof(int),
                typeof(GridSplitterBehaviour),
                new PropertyMetadata(0, (s, e) =>
                {
                    if (s is GridSplitterBehaviour grid)
                    {
                        grid._right?.SetDesiredPanelWidth((int)e.NewValue);
                    }
                }));

        /// <summary>
        /// Configuration for the column before the splitter, such as MinWidth and
        /// SplitterResizeType; FindColumnOnLeftAndRight later fills in its column, element and
        /// index.
        /// </summary>
        public static readonly DependencyProperty LeftColumnProperty =
            DependencyProperty.Register(
                "LeftColumn",
                typeof(GridSplitterColumn),
                typeof(GridSplitterBehaviour),
                new PropertyMetadata(new GridSplitterColumn()));

        public static readonly DependencyProperty RightColumnProperty =
            DependencyProperty.Register(
                "RightColumn",
                typeof(GridSplitterColumn),
                typeof(GridSplitterBehaviour),
                new PropertyMetadata(new GridSplitterColumn()));

        /// <summary>
        /// Although written as attached-property accessors, the behaviour only calls these on
        /// itself.
        /// </summary>
        public static GridSplitterColumn GetLeftColumn(DependencyObject obj) => (GridSplitterColumn)obj.GetValue(LeftColumnProperty);
        public static void SetLeftColumn(DependencyObject obj, GridSplitterColumn value) => obj.SetValue(LeftColumnProperty, value);

        public static GridSplitterColumn GetRightColumn(DependencyObject obj) => (GridSplitterColumn)obj.GetValue(RightColumnProperty);
        public static void SetRightColumn(DependencyObject obj, GridSplitterColumn value) => obj.SetValue(RightColumnProperty, value);

        public int DesiredLeftWidth { get => (int)GetValue(DesiredLeftWidthProperty); set => SetValue(DesiredLeftWidthProperty, value); }

        public int DesiredRightWidth { get => (int)GetValue(DesiredRightWidthProperty); set => SetValue(DesiredRightWidthProperty, value); }

        public ICommand PanelSizeChangedCommand { get => (ICommand)GetValue(PanelSizeChangedCommandProperty); set => SetValue(PanelSizeChangedCommandProperty, value); }

        /// <summary>
        /// Replaces the metadata default, which is one instance shared by every behaviour, with
        /// fresh column objects, so settings written into one behaviour's columns never reach
        /// another's.
        /// </summary>
        public GridSplitterBehaviour()
        {
            SetLeftColumn(this, new GridSplitterColumn());
            SetRightColumn(this, new GridSplitterColumn());
        }

        /// <summary>
        /// Child element of the parent Grid for each column index. FindAllChildElement fills it,
        /// FindColumnOnLeftAndRight reads it, and OnUnloaded walks it to drop the SizeChanged
        /// handlers.
        /// </summary>
        private readonly Dictionary<int, FrameworkElement> _elements = new Dictionary<int, FrameworkElement>();
        private GridSplitterColumn _left;
        private GridSplitterColumn _right;
        /// <summary>
        /// Set at drag start: the distance from the measured column start to the start of the right
        /// column, which the drag end adds HorizontalChange to.
        /// </summary>
        private double _currentPosition;
        /// <summary>
        /// Combined actual width of both columns at drag start, the total that the drag end clamps
        /// against.
        /// </summary>
        private double _splitterPanelWidth;
        private DelayedTask _sizeChangedTask;
        /// <summary>
        /// True only while OnLoaded runs, as _isAttaching is only inside OnAttached and
        /// OnDetaching; while either is set, SetPanelDesiredWidth reports nothing, so the initial
        /// sizing is not sent to the command.
        /// </summary>
        private bool _isLoaded;
        private bool _isAttaching;

        /// <summary>
        /// Nearest ContentControl ancestor of the splitter; its width changes drive the column
        /// resizing.
        /// </summary>
        private ContentControl _parent;

        //event methods:
        private RoutedEventHandler _loaded;
        private RoutedEventHandler _unLoaded;

        /// <summary>
        /// Delegates are kept in fields so that the same instances that were added can be removed.
        /// </summary>
        private SizeChangedEventHandler _onParentSizeChanged;

        private SizeChangedEventHandler _onElementSizeChanged;
        private DependencyPropertyChangedEventHandler _onVisibleChanged;

        private DragStartedEventHandler _onSplitterDragStarted;

        private DragCompletedEventHandler _onSplitterDragCompleted;

        //register events
        protected override void OnAttached()
        {
            base.OnAttached();
            var splitter = AssociatedObject;
            if (splitter is null)
            {
                return;
            }

            // Without a Grid parent no handler is added, so the behaviour does nothing.
            if (!(splitter.Parent is Grid grid))
            {
                return;
            }

            _isAttaching = true;

            _onParentSizeChanged = OnParentSizeChanged;
            _onElementSizeChanged = OnElementSizeChanged;
            _onVisibleChanged = OnVisibleChanged;
            _onSplitterDragStarted = SplitterDragStarted;
            _onSplitterDragCompleted = SplitterDragCompleted;

            // The third argument is handledEventsToo, so these handlers run even when another
            // handler has marked the event handled.
            splitter.AddHandler(FrameworkElement.LoadedEvent, _loaded = OnLoaded, true);
            splitter.AddHandler(FrameworkElement.UnloadedEvent, _unLoaded = OnUnloaded, true);

            _isAttaching = false;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            GridSplitter grid = AssociatedObject;
            if (grid is null)
                return;

            _isAttaching = true;

            grid.RemoveHandler(FrameworkElement.LoadedEvent, _loaded = OnLoaded);
            grid.RemoveHandler(FrameworkElement.UnloadedEvent, _unLoaded = OnUnloaded);

            _isAttaching = false;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The flag stays set only for this call, which mutes SetPanelDesiredWidth while the
            // columns get their first widths.
            _isLoaded = true;

            if (sender is GridSplitter splitter && splitter.Parent is Grid grid)
            {
                // Must run before the handlers below are added, because the size and visibility
                // handlers read _left and _right.
                FindColumnOnLeftAndRight(splitter, grid);

                //register events
                splitter.IsVisibleChanged += _onVisibleChanged;
                splitter.AddHandler(Thumb.DragStartedEvent, _onSplitterDragStarted, true);
                splitter.AddHandler(Thumb.DragCompletedEvent, _onSplitterDragCompleted, true);

                // Found by walking the visual tree upward; if there is none, the parent width
                // handler is never added and resizing the surroundings does not move the columns.
                ContentControl parent = FindParent<ContentControl>(splitter);
                if (parent != null)
                {
                    _parent = parent;
                    _parent.AddHandler(FrameworkElement.SizeChangedEvent, _onParentSizeChanged, true);
                }
            }

            _isLoaded = false;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is GridSplitter splitter))
                return;

            //unregister event methods
            splitter.IsVisibleChanged -= _onVisibleChanged;
            splitter.RemoveHandler(Thumb.DragStartedEvent, _onSplitterDragStarted);
            splitter.RemoveHandler(Thumb.DragCompletedEvent, _onSplitterDragCompleted);

            // These handlers were added in FindAllChildElement; the dictionary itself is kept.
            foreach (var key in _elements.Keys)
                _elements[key].SizeChanged -= _onElementSizeChanged;

            _parent?.RemoveHandler(FrameworkElement.SizeChangedEvent, _onParentSizeChanged);
            _parent = null;
        }

        private void OnElementSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Both column objects exist only after FindColumnOnLeftAndRight has run.
            if (_left is null || _right is null)
            {
                return;
            }

            if (!e.WidthChanged)
            {
                return;
            }

            if (!(sender is FrameworkElement element))
            {
                return;
            }

            var splitter = AssociatedObject;
            if (splitter is null)
            {
                return;
            }

            // When a panel's element no longer matches its column width, the column's actual width
            // goes to SetPanelWidth. That method only records it after a drag or while no panel
            // width is known.
            if (_right.Element.ActualWidth != _right.Column.ActualWidth)
                _right.SetPanelWidth(_right.Column.ActualWidth);
            if (_left.Element.ActualWidth != _left.Column.ActualWidth)
                _left.SetPanelWidth(_left.Column.ActualWidth);
        }

        private void OnParentSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!e.WidthChanged)
            {
                return;
            }

            var splitter = AssociatedObject;
            if (splitter is null)
            {
                return;
            }

            // A splitter that is not visible leaves the columns as they are.
            if (splitter.Visibility != Visibility.Visible)
                return;

            // Example: the ContentControl grows from 900 to 1000, the splitter is 5 wide and the
            // left column sits at offset 0. That gives widthDif 100 and a fullWidth of 995 for the
            // pair.
            var widthDif = e.NewSize.Width - e.PreviousSize.Width;
            var fullWidth = e.NewSize.Width - splitter.ActualWidth - _left.Column.Offset;
            SetSplitterColumnWidths(splitter.HorizontalAlignment, fullWidth, widthDif);
            SetPanelDesiredWidth();
        }

        private void SplitterDragCompleted(object sender, DragCompletedEventArgs e)
        {
            var splitter = sender as GridSplitter;

            //Check Position
            void CheckSplitterPosition()
            {
                // Right-aligned: if the new position plus the right minimum runs past both
                // columns, the left column is set so that the right one keeps its minimum. For
                // example, a pair of 600, position 400, change 150 and right minimum 100 give 650,
                // so the left column gets 500.
                if (splitter.HorizontalAlignment == HorizontalAlignment.Right)
                {
                    var rightWidth = _currentPosition + e.HorizontalChange + _right.MinWidth;
                    if (rightWidth > _splitterPanelWidth)
                    {
                        _left.SetWidth(_splitterPanelWidth - _right.MinWidth);
                    }
                    else if (_parent.ActualWidth - rightWidth > _left.MinWidth)
                    {
                        _right.SetWidth(_parent.ActualWidth - _left.MinWidth);
                    }
                }
                else if (splitter.HorizontalAlignment == HorizontalAlignment.Left)
                {
                    // Left-aligned: dragging the left panel below its minimum gives the right
                    // column everything but that minimum. For example, pair 600, position 300,
                    // change -250 and left minimum 100 give 50, so the right column gets 500.
                    var leftWidth = _currentPosition + e.HorizontalChange;
                    if (leftWidth < _left.MinWidth)
                    {
                        _right.SetWidth(_splitterPanelWidth - _left.MinWidth);
                    }
                }
            }

            if (splitter != null)
            {
                CheckSplitterPosition();

                // Lets SetPanelWidth store the next element size change as the new panel width.
                _right.SplitterMoved = true;
                _left.SplitterMoved = true;

                // Restores the configured minimums on the columns, which SetColumnWidth or
                // ShowPanel may have lowered to zero.
                if (_right.Column.MinWidth < _right.MinWidth)
                {
                    _right.Column.MinWidth = _right.MinWidth;
                }

                if (_left.Column.MinWidth < _left.MinWidth)
                {
                    _left.Column.MinWidth = _left.MinWidth;
                }

                SetPanelDesiredWidth();
            }
        }

        private void SplitterDragStarted(object sender, DragStartedEventArgs e)
        {
            if (sender is GridSplitter splitter)
            {
                // Example: a left column at offset 200 and a right column at offset 500 give
                // position 300 for a left-aligned splitter and 500 for a right-aligned one.
                _splitterPanelWidth = _left.Column.ActualWidth + _right.Column.ActualWidth;
                _currentPosition = _right.Column.Offset - (splitter.HorizontalAlignment == HorizontalAlignment.Right ? 0.00 : _left.Column.Offset);
            }
        }

        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_left is null || _right is null)
                return;

            if (sender is GridSplitter splitter)
            {
                // Only the column with ElementAlignment Right, which FindColumnOnLeftAndRight
                // gives to the column after the splitter, hides and shows with the splitter. The
                // other column is always shown, which also reapplies its width.
                _right.ShowPanel(_right.ElementAlignment == HorizontalAlignment.Right ? splitter.Visibility : Visibility.Visible);
                _left.ShowPanel(_left.ElementAlignment == HorizontalAlignment.Right ? splitter.Visibility : Visibility.Visible);
            }
        }

        private void FindColumnOnLeftAndRight(GridSplitter splitter, Grid grid)
        {
            FindAllChildElement(grid);

            //Find the panel on the right and left hand side of the splitter
            _left = GetLeftColumn(this);
            _right = GetRightColumn(this);

            // A left-aligned splitter sits at the start of its column, so the pair is the previous
            // column and its own; otherwise it is its own column and the next. A splitter in
            // column 2 gives columns 1 and 2, or 2 and 3. Both indices must have a child in
            // _elements, or the dictionary lookup throws.
            var index = Grid.GetColumn(splitter);
            if (splitter.HorizontalAlignment == HorizontalAlignment.Left)
                index -= 1;

            _left.SetColumn(index, grid.ColumnDefinitions[index], _elements[index], HorizontalAlignment.Left);
            index += 1;
            _right.SetColumn(index, grid.ColumnDefinitions[index], _elements[index], HorizontalAlignment.Right);

            _left.SetDesiredPanelWidth(DesiredLeftWidth);
            _right.SetDesiredPanelWidth(DesiredRightWidth);

            // Initial sizing against the whole grid width, with no width change.
            SetSplitterColumnWidths(splitter.HorizontalAlignment, grid.ActualWidth, 0);
        }

        private void FindAllChildElement(Panel grid)
        {
            // Every child is cast to FrameworkElement. If several share a column, the last one is
            // kept, though each one gets the SizeChanged handler.
            foreach (FrameworkElement element in grid.Children)
            {
                if (element is GridSplitter)
                {
                    continue;
                }

                var index = Grid.GetColumn(element);
                _elements[index] = element;
                _elements[index].SizeChanged += _onElementSizeChanged;
            }
        }

        /// <summary>
        /// Only Left and Right splitter alignments resize anything. sizeDif is the signed change in
        /// available width, and fullWidth is the space left for both columns.
        /// </summary>
        private void SetSplitterColumnWidths(HorizontalAlignment alignment, double fullWidth, double sizeDif)
        {
            void UpdateRightElementHorizontalAlignment(double fW, double widthDif)
            {
                var minWidths = _left.MinWidth + _right.MinWidth;
                // With no change and too little room for both minimums, the right column takes
                // what remains after the left minimum. When shrinking with room to spare, the left
                // column absorbs the loss.
                if (widthDif == 0.00 && minWidths > fW)
                {
                    _right.SetColumnWidth(fW - _left.MinWidth, true);
                }
                else if (widthDif < 0.00 && fW > minWidths)
                {
                    _left.SetColumnWidth(_left.Column.ActualWidth + widthDif, widthDif > 0.00);
                }
                else if (widthDif < 0.00 || (widthDif > 0.00 && fW > minWidths))
                {
                    var newWidth = _right.Column.ActualWidth + widthDif;
                    if (widthDif < 0.00)
                    {
                        // When shrinking without room, the right column gets the remainder: fW
                        // 900, widthDif -100 and a left column of 300 give 500. When growing, the
                        // right column gains widthDif.
                        newWidth = fW + widthDif - _left.Column.ActualWidth;
                    }
                    _right.SetColumnWidth(newWidth, widthDif > 0.00);
                }
            }

            void UpdateLeftElementAlignment(double fW, double widthDif)
            {
                // Unlike the other helper, the first two cases compare against the left panel
                // width rather than the left minimum.
                var minWidths = _left.PanelWidth + _right.MinWidth;
                if (widthDif == 0.00 && minWidths > fW)
                {
                    _left.SetColumnWidth(fW - _right.MinWidth, true);
                }
                else if (widthDif < 0.00 && fW > minWidths)
                {
                    _right.SetColumnWidth(_right.Column.ActualWidth + widthDif, widthDif > 0.00);
                }
                else if (widthDif < 0.00 || (widthDif > 0.00 && fW > _right.MinWidth + _left.MinWidth))
                {
                    _left.SetColumnWidth(_left.Column.ActualWidth + widthDif, widthDif > 0.00);
                }
            }

            if (alignment == HorizontalAlignment.Left)
            {
                UpdateRightElementHorizontalAlignment(fullWidth, sizeDif);
            }
            else if (alignment == HorizontalAlignment.Right)
            {
                UpdateLeftElementAlignment(fullWidth, sizeDif);
            }
        }

        private void SetPanelDesiredWidth()
        {
            if (_isLoaded || _isAttaching)
            {
                return;
            }

            // Cancels and disposes any pending report before creating a new one with a one-second
            // span.
            _sizeChangedTask?.Cancel();
            _sizeChangedTask?.Dispose();

            _sizeChangedTask = new DelayedTask(ct => Dispatcher.Invoke(() =>
            {
                // Dispatcher.Invoke runs the body on the behaviour's dispatcher thread. The report
                // is at least the minimum width, truncated to int: PanelWidth 250.7 with MinWidth
                // 100 gives 250, and a NaN PanelWidth fails the comparison and reports 100.
                var width = _left.PanelWidth > _left.MinWidth ? (int)_left.PanelWidth : (int)_left.MinWidth;
                FirePanelSizeCommand(_left.ColumnIndex, width);

                width = _right.PanelWidth > _right.MinWidth ? (int)_right.PanelWidth : (int)_right.MinWidth;
                FirePanelSizeCommand(_right.ColumnIndex, width);

            }), TimeSpan.FromSeconds(1));
        }

        private void FirePanelSizeCommand(int index, int width)
        {
            if (PanelSizeChangedCommand is null)
                return;

            // The parameter is a ValueTuple of column index and width, so the bound command must
            // accept that type.
            var args = (index: index, panelWidth: width);
            if (PanelSizeChangedCommand.CanExecute(args))
                PanelSizeChangedCommand.Execute(args);
        }

        private static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            // Starts at the parent, so the child itself never matches; returns null at the top of
            // the visual tree.
            var parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject is null)
                return null;

            return !(parentObject is T parent) ? FindParent<T>(parentObject) : parent;
        }
    }
}
