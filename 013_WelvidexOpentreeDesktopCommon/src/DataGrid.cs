/*
 * Wraps an Xceed DataGridControl taken from the template part PART_DataGrid and drives it from
 * view models. Columns supplies definitions that become grid columns, and LoadData answers paged
 * queries from a virtualizing collection view source. A list of LoadedColumn pairs links each
 * definition to its grid column; it is rebuilt when the template is applied or Columns is
 * replaced, and patched on collection changes. User actions leave through commands: selection
 * changes, double clicks, and column moves or resizes, which are debounced by one second. LoadData
 * receives RefreshGrid and SelectDataGridRow as callbacks, and Loaded and Unloaded reattach and
 * detach handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.DataGrid;
using DataGridControl = Xceed.Wpf.DataGrid.DataGridControl;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    [TemplatePart(Name = "PART_DataGrid", Type = typeof(DataGridControl))]
    public class DataGrid : UserControl
    {
        #region Constants and Fields

        /// <summary>
        /// Replacing the list runs SetColumns, which moves the collection-changed subscription to
        /// the new list and rebuilds the grid columns.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty = DependencyProperty.Register(
            "Columns",
            typeof(IList<IColumnViewModel>),
            typeof(DataGrid),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DataGrid)d).SetColumns(e)));

        /// <summary>
        /// Replacing the instance runs SetLoadData, which moves the refresh and select callbacks
        /// from the old instance to the new one.
        /// </summary>
        public static readonly DependencyProperty LoadDataProperty = DependencyProperty.Register(
            "LoadData",
            typeof(ILoadData),
            typeof(DataGrid),
            new FrameworkPropertyMetadata(
                null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((DataGrid)d).SetLoadData(e)));

        public static readonly DependencyProperty HeaderClickedCommandProperty = DependencyProperty.Register(
            "HeaderClickedCommand", typeof(ICommand), typeof(DataGrid), new UIPropertyMetadata(null));

        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            "SelectedIndex",
            typeof(int), typeof(DataGrid),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// This default list instance is replaced by a list of each DataGrid's own in the
        /// constructor, so selections stay within one grid.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(
            "SelectedItems",
            typeof(IList),
            typeof(DataGrid),
            new FrameworkPropertyMetadata(
                new List<object>(),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty HeaderMovedCommandProperty = DependencyProperty.Register(
            "HeaderMovedCommand",
            typeof(ICommand),
            typeof(DataGrid),
            new UIPropertyMetadata(null));

        public static readonly DependencyProperty DoubleClickCommandProperty = DependencyProperty.Register(
            "DoubleClickCommand",
            typeof(ICommand),
            typeof(DataGrid),
            new UIPropertyMetadata(null));

        public static readonly DependencyProperty SelectionChangedCommandProperty = DependencyProperty.Register(
            "SelectionChangedCommand",
            typeof(ICommand),
            typeof(DataGrid),
            new UIPropertyMetadata(null));

        /// <summary>
        /// The default of 0.25 is copied into the view source at construction, and a binding set in
        /// the constructor keeps the two in step after that.
        /// </summary>
        public static readonly DependencyProperty PreemptivePageQueryRatioProperty = DependencyProperty.Register(
            "PreemptivePageQueryRatio",
            typeof(double),
            typeof(DataGrid),
            new UIPropertyMetadata(0.25d));

        /// <summary>
        /// Registered under the name "SelectionMode", so bindings and styles can refer to it by
        /// that name.
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register(
            "SelectionMode",
            typeof(SelectionMode),
            typeof(DataGrid),
            new UIPropertyMetadata(SelectionMode.Single));

        /// <summary>
        /// Supplies the inner grid's items and asks LoadData for the item count and for pages of
        /// items on demand.
        /// </summary>
        private readonly DataGridVirtualizingCollectionViewSource _viewSource;
        private readonly NotifyCollectionChangedEventHandler _collectionChangedHandler;
        private readonly RoutedEventHandler _unloadedHandler;
        /// <summary>
        /// Holds one entry for each column currently in the inner grid and maps a grid column to
        /// its definition and back.
        /// </summary>
        private readonly IList<LoadedColumn> _loadedColumns;
        private readonly DataGridSelectionChangedEventHandler _selectionChanged;
        private readonly PropertyChangedEventHandler _columnPropertyChangedHandler;
        private readonly MouseButtonEventHandler _mouseDoubleClickEventHandler;
        private readonly MouseButtonEventHandler _mouseDownEventHandler;
        private DataGridControl _dataGrid;
        private bool _templateApplied;
        /// <summary>
        /// The pending delayed HeaderMovedCommand call; each new width or position change cancels
        /// and replaces it.
        /// </summary>
        private DelayedTask _columnMovedTask;
        /// <summary>
        /// While true, SelectionChanged returns at once, so the mouse-down handler's clear-then-add
        /// steps don't report intermediate selections.
        /// </summary>
        private bool _pasueSelectionChanged;
        /// <summary>
        /// Copy of the LoadData property stored by SetLoadData; RefreshGrid reads this field, not
        /// the property.
        /// </summary>
        private ILoadData _loadData;

        #endregion Constants and Fields

        static DataGrid()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGrid), new FrameworkPropertyMetadata(typeof(DataGrid)));
        }

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the DataGrid class.
        /// </summary>
        public DataGrid()
        {
            DefaultStyleKey = typeof(DataGrid);

            _selectionChanged = (o, s) => SelectionChanged();
            // Handles plain clicks. It finds the DataRow under the pointer by walking up from the
            // clicked element and makes that row's item the only selected item, both in the inner
            // grid and in SelectedItems. A click outside any row clears both selections.
            _mouseDownEventHandler = (o, s) =>
            {
                var row = (DataRow)GetParentByType<DataRow>((DependencyObject)s.OriginalSource);
                var selectedRow = row?.DataContext;

                // Ctrl-clicks, clicks on an already selected row, and Shift-clicks are left to
                // the grid's own multi-select handling.
                if (IsCtrlOrShiftKeyPressed(selectedRow))
                {
                    return;
                }

                // The flag suppresses notifications during the clear and add steps; finally lifts
                // it and raises one notification, also after the early return for a click outside
                // any row.
                try
                {
                    _pasueSelectionChanged = true;
                    if (selectedRow == null)
                    {
                        _dataGrid.SelectedItems.Clear();
                        SelectedItems.Clear();
                        return;
                    }

                    SelectedItems.Clear();
                    _dataGrid.SelectedItems.Clear();
                    _dataGrid.SelectedItems.Add(selectedRow);

                    SelectedItems.Add(selectedRow);
                }
                finally
                {
                    _pasueSelectionChanged = false;
                    SelectionChanged();
                }
            };
            // Reacts only to VisiblePosition and Width changes of a grid column. It copies the
            // width to the matching definition, then restarts a one-second delay, after which
            // HeaderMovedCommand receives the definitions ordered by visible position. For
            // example, three quick drags within a second produce a single command call.
            _columnPropertyChangedHandler = (o, s) =>
            {
                if (s.PropertyName != "VisiblePosition" && s.PropertyName != "Width")
                {
                    return;
                }

                var column = (ColumnBase)o;
                var loadedColumn = _loadedColumns.Where(lc => lc.DataGridColumn == column).FirstOrDefault();

                if (loadedColumn != null)
                {
                    // The width is stored as an int, so a displayed width of 120.6 becomes 120.
                    loadedColumn.ColumnDefinition.Width = (int)column.Width.Value;
                }

                if (_columnMovedTask != null)
                {
                    _columnMovedTask.Cancel();
                    _columnMovedTask.Dispose();
                }

                _columnMovedTask = new DelayedTask(
                    ct => Dispatcher.Invoke(() =>
                    {
                        // This query is lazy, so positions are read again each time CanExecute or
                        // Execute enumerates it.
                        var cols = _loadedColumns.OrderBy(lc => ((ColumnBase)lc.DataGridColumn).VisiblePosition).Select(lc => lc.ColumnDefinition);

                        if (HeaderMovedCommand?.CanExecute(cols) == true)
                        {
                            HeaderMovedCommand?.Execute(cols);
                        }
                    }),
                    TimeSpan.FromSeconds(1));
            };

            // Pages hold 60 items. Item properties aren't generated, because each column binds the
            // whole item through its converter.
            _viewSource = new DataGridVirtualizingCollectionViewSource
            {
                PageSize = 60,
                PreemptivePageQueryRatio = PreemptivePageQueryRatio,
                AutoCreateItemProperties = false
            };

            // Count and page queries go to whatever LoadData holds when they arrive; without one,
            // nothing fills the request.
            _viewSource.QueryItemCount += (o, s) =>
            {
                if (LoadData != null)
                {
                    LoadData.QueryItemCount.Invoke(s);
                }
            };
            _viewSource.QueryItems += (o, s) =>
            {
                if (LoadData != null)
                {
                    LoadData.QueryItems.Invoke(s);
                }
            };

            // Passes the button states and the inner grid's current item to DoubleClickCommand.
            // CanExecute is checked with the inner grid as sender, not with that argument.
            _mouseDoubleClickEventHandler += (o, s) =>
            {
                if (DoubleClickCommand?.CanExecute(o) != true)
                {
                    return;
                }
                var arg = new MouseClickArgs(s.LeftButton, s.RightButton, _dataGrid.SelectedItem);

                DoubleClickCommand.Execute(arg);
            };

            // Source is this control, so later changes to PreemptivePageQueryRatio reach the view
            // source.
            var binding = new Binding("PreemptivePageQueryRatio") { Source = this };

            BindingOperations.SetBinding(_viewSource, DataGridVirtualizingCollectionViewSourceBase.PreemptivePageQueryRatioProperty, binding);

            _collectionChangedHandler = ColumnsCollectionChanged;
            _unloadedHandler = DataGrid_Unloaded;

            _loadedColumns = new List<LoadedColumn>();

            SetCurrentValue(SelectedItemsProperty, new List<object>());

            Unloaded += _unloadedHandler;
            Loaded += DataGrid_Loaded;
        }

        #endregion Constructors and Destructors

        #region Public Properties

        public IList<IColumnViewModel> Columns
        {
            get
            {
                return (IList<IColumnViewModel>)GetValue(ColumnsProperty);
            }
            set
            {
                SetValue(ColumnsProperty, value);
            }
        }

        public ILoadData LoadData
        {
            get
            {
                return (ILoadData)GetValue(LoadDataProperty);
            }
            set
            {
                SetValue(LoadDataProperty, value);
            }
        }

        public ICommand HeaderClickedCommand
        {
            get
            {
                return (ICommand)GetValue(HeaderClickedCommandProperty);
            }
            set
            {
                SetValue(HeaderClickedCommandProperty, value);
            }
        }

        public ICommand HeaderMovedCommand
        {
            get
            {
                return (ICommand)GetValue(HeaderMovedCommandProperty);
            }
            set
            {
                SetValue(HeaderMovedCommandProperty, value);
            }
        }

        public ICommand SelectionChangedCommand
        {
            get
            {
                return (ICommand)GetValue(SelectionChangedCommandProperty);
            }
            set
            {
                SetValue(SelectionChangedCommandProperty, value);
            }
        }

        public ICommand DoubleClickCommand
        {
            get
            {
                return (ICommand)GetValue(DoubleClickCommandProperty);
            }
            set
            {
                SetValue(DoubleClickCommandProperty, value);
            }
        }

        public double PreemptivePageQueryRatio
        {
            get
            {
                return (double)GetValue(PreemptivePageQueryRatioProperty);
            }
            set
            {
                SetValue(PreemptivePageQueryRatioProperty, value);
            }
        }

        public SelectionMode SelectionMode
        {
            get
            {
                return (SelectionMode)GetValue(SelectionModeProperty);
            }
            set
            {
                SetValue(SelectionModeProperty, value);
            }
        }

        public int SelectedIndex
        {
            get
            {
                return (int)GetValue(SelectedIndexProperty);
            }
            set
            {
                SetValue(SelectedIndexProperty, value);
            }
        }

        public IList SelectedItems
        {
            get
            {
                return (IList)GetValue(SelectedItemsProperty);
            }
            set
            {
                SetValue(SelectedItemsProperty, value);
            }
        }
        #endregion Public Properties

        #region Other Members

        /// <summary>
        /// Scrolls the selection into view and hands the inner grid's selected items to
        /// SelectionChangedCommand when it can execute.
        /// </summary>
        private void SelectionChanged()
        {
            if (_pasueSelectionChanged)
            {
                return;
            }

            var selectedItems = _dataGrid.SelectedItems;

            if (selectedItems.Count > 0)
            {
                // With several items selected, only the last one in the collection is scrolled to.
                var lastItemSelected = selectedItems.Cast<object>().LastOrDefault();
                _dataGrid.BringItemIntoView(lastItemSelected);
            }

            if (SelectionChangedCommand?.CanExecute(selectedItems) == true)
            {
                SelectionChangedCommand.Execute(selectedItems);
            }
        }

        /// <summary>
        /// Creates a grid column whose cells bind to the whole row item and use the definition
        /// itself as converter. It records the pair in _loadedColumns and subscribes to the
        /// column's changes. It needs _dataGrid, so it only runs after the template is applied.
        /// </summary>
        private void AddColumn(IColumnViewModel columnDefinition)
        {
            if (columnDefinition == null)
            {
                throw new ArgumentNullException(nameof(columnDefinition));
            }

            var column = new Column
            {
                DisplayMemberBindingInfo = new DataGridBindingInfo
                {
                    Converter = columnDefinition,
                    Path = new PropertyPath("."),
                },
            };

            // Grid-level sorting is off, and the title is a header view model that carries the
            // definition rather than text.
            column.AllowSort = false;
            column.Title = new DataGridHeaderViewModel() { ColumnDefinition = columnDefinition };
            column.Width = columnDefinition.Width;
            // Each column gets a unique random field name.
            column.FieldName = Guid.NewGuid().ToString();

            // A fixed-size column gets equal minimum and maximum widths, for example 150 for both,
            // so dragging can't change it.
            if (!columnDefinition.CanResize)
            {
                column.MaxWidth = (double)column.Width;
                column.MinWidth = (double)column.Width;
            }

            _loadedColumns.Add(new LoadedColumn { ColumnDefinition = columnDefinition, DataGridColumn = column });

            _dataGrid.Columns.Add(column);

            column.PropertyChanged += _columnPropertyChangedHandler;
        }

        /// <summary>
        /// This parameterless form is the LoadData.DataRefreshed callback, and it resets the scroll
        /// position and the selection.
        /// </summary>
        private void RefreshGrid()
        {
            RefreshGrid(false);
        }

        /// <summary>
        /// Does nothing without LoadData or while LoadData asks for refreshes to be suspended.
        /// Otherwise it requeries the view. Unless the selection is to be kept, it also scrolls to
        /// the top and clears the selection.
        /// </summary>
        private void RefreshGrid(bool preserveSelected)
        {
            if (_loadData == null)
            {
                return;
            }

            if (_loadData.SuspendRefresh)
            {
                return;
            }

            _viewSource.View?.Refresh();

            if (!preserveSelected)
            {
                // Relies on the inner grid's template containing a ScrollViewer named
                // PART_ScrollViewer.
                var scrollViewer = (ScrollViewer)_dataGrid.Template.FindName("PART_ScrollViewer", _dataGrid);

                scrollViewer.ScrollToTop();

                if (_dataGrid.SelectedIndex != -1)
                {
                    _dataGrid.SelectedIndex = -1;
                    _dataGrid.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Returns true when Ctrl is held, when the clicked item is already selected, or when Shift
        /// is held; the mouse-down handler then leaves the click to the grid.
        /// </summary>
        private bool IsCtrlOrShiftKeyPressed(object selectedRow)
        {
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                return true;
            }

            // item == selectedRow compares references, because both are typed as object.
            if (_dataGrid.SelectedItems.OfType<object>().Any(item => item == selectedRow))
            {
                return true;
            }

            return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

        }

        /// <summary>
        /// Assigned to LoadData.Select. It replaces the selection with those given items that are
        /// found in itemSource. Items not found are skipped, a null array only clears the
        /// selection, and focus then moves to the grid.
        /// </summary>
        private void SelectDataGridRow(IList itemSource, object[] selectedItems)
        {
            _dataGrid.SelectedItems.Clear();
            SelectedItems.Clear();

            if (selectedItems != null)
            {
                foreach (var selectedItem in selectedItems)
                {
                    // The index found in itemSource picks the item at the same position in the
                    // inner grid, so both must list items in the same order.
                    var idx = itemSource.IndexOf(selectedItem);
                    if (idx >= 0)
                    {
                        _dataGrid.SelectedItems.Add(_dataGrid.Items[idx]);
                        // Items are appended to SelectedItems, which was cleared above.
                        SelectedItems.Add(selectedItem);
                    }
                }
            }

            _dataGrid.Focus();
        }

        /// <summary>
        /// Removes every loaded column and rebuilds the columns from Columns. Before the template
        /// is applied there is no inner grid, so OnApplyTemplate does the first build.
        /// </summary>
        private void RefreshColumns()
        {
            if (!_templateApplied)
            {
                return;
            }

            // Iterates over a copy, so entries can be removed from the list during the loop.
            foreach (var loadedColumn in _loadedColumns.ToList())
            {
                _loadedColumns.Remove(loadedColumn);
                _dataGrid.Columns.Remove((ColumnBase)loadedColumn.DataGridColumn);
            }

            if (Columns != null)
            {
                foreach (var column in Columns)
                {
                    AddColumn(column);
                }
            }

            _dataGrid.UpdateLayout();
        }

        /// <summary>
        /// The new LoadData is stored before the refresh runs, so it acts on the new _loadData
        /// value.
        /// </summary>
        private void SetLoadData(DependencyPropertyChangedEventArgs e)
        {
            _loadData = (ILoadData)e.NewValue;

            if (_templateApplied)
            {
                RefreshGrid();
            }

            // The old instance's callbacks are cleared, so it can no longer refresh or select in
            // this grid.
            if (e.OldValue != null)
            {
                var old = (ILoadData)e.OldValue;
                old.DataRefreshed = null;
                old.Select = null;
            }

            if (e.NewValue != null)
            {
                var loadData = (ILoadData)e.NewValue;
                loadData.DataRefreshed = RefreshGrid;
                loadData.Select = SelectDataGridRow;
                _loadData = loadData;
            }
        }

        /// <summary>
        /// Only lists that implement INotifyCollectionChanged are watched; a plain list is read
        /// once each time the property is replaced.
        /// </summary>
        private void SetColumns(DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                var notifyCollectionChanged = e.OldValue as INotifyCollectionChanged;
                if (notifyCollectionChanged != null)
                {
                    notifyCollectionChanged.CollectionChanged -= _collectionChangedHandler;
                }
            }

            if (e.NewValue != null)
            {
                var notifyCollectionChanged = e.NewValue as INotifyCollectionChanged;
                if (notifyCollectionChanged != null)
                {
                    notifyCollectionChanged.CollectionChanged += _collectionChangedHandler;
                }
            }

            RefreshColumns();
        }

        /// <summary>
        /// Finds the inner grid and binds its items to the view source each time the template is
        /// applied, but builds the columns and loads data only the first time.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The template must contain PART_DataGrid, and every other member that uses _dataGrid
            // relies on it being set here.
            _dataGrid = (DataGridControl)Template.FindName("PART_DataGrid", this);

            var binding = new Binding { Source = _viewSource };

            BindingOperations.SetBinding(_dataGrid, ItemsControl.ItemsSourceProperty, binding);

            if (!_templateApplied)
            {
                _templateApplied = true;
                RefreshColumns();
                RefreshGrid();
            }

            _dataGrid.SelectionChanged += _selectionChanged;
            _dataGrid.MouseDoubleClick += _mouseDoubleClickEventHandler;
            _dataGrid.PreviewMouseDown += _mouseDownEventHandler;

            base.OnApplyTemplate();
        }

        /// <summary>
        /// Walks up from the element itself and returns the first element of the requested type, or
        /// null once it reaches the top of the tree.
        /// </summary>
        private TParentType GetParentByType<TParentType>(DependencyObject currentElement) where TParentType : class
        {
            for (var parent = currentElement; parent != null; parent = FindParent(parent))
            {
                if (parent is TParentType)
                {
                    return parent as TParentType;
                }
            }

            return null;
        }

        /// <summary>
        /// Framework elements use the visual parent and content elements use the logical parent;
        /// any other object ends the walk.
        /// </summary>
        private DependencyObject FindParent(DependencyObject element)
        {
            if (element is FrameworkElement visualElement)
            {
                return VisualTreeHelper.GetParent(visualElement);
            }
            else if (element is FrameworkContentElement logicalElement)
            {
                return logicalElement.Parent;
            }

            return null;
        }

        /// <summary>
        /// Applies changes to Columns one by one. Reset removes all grid columns, while other
        /// actions remove the columns of old items and add columns for new items. A Move therefore
        /// re-adds the column at the end.
        /// </summary>
        private void ColumnsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Before the template is applied, OnApplyTemplate builds the columns from Columns.
            if (!_templateApplied)
            {
                return;
            }

            // Reset carries no item lists, so all loaded columns are removed and none are added
            // here.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (var loadedColumn in _loadedColumns.ToList())
                {
                    var datagridColumn = (ColumnBase)loadedColumn.DataGridColumn;
                    datagridColumn.PropertyChanged -= _columnPropertyChangedHandler;
                }

                foreach (var loadedColumn in _loadedColumns.ToList())
                {
                    var datagridColumn = (ColumnBase)loadedColumn.DataGridColumn;
                    _loadedColumns.Remove(loadedColumn);
                    _dataGrid.Columns.Remove(datagridColumn);
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (IColumnViewModel columnDefinition in e.OldItems.OfType<IColumnViewModel>())
                    {
                        // The loaded column is found by reference to its definition, and a
                        // definition with no loaded column is ignored.
                        var loadedColumn = _loadedColumns.Where(lc => lc.ColumnDefinition == columnDefinition).FirstOrDefault();
                        if (loadedColumn != null)
                        {
                            var datagridColumn = (ColumnBase)loadedColumn.DataGridColumn;
                            _loadedColumns.Remove(loadedColumn);
                            _dataGrid.Columns.Remove(datagridColumn);
                            datagridColumn.PropertyChanged -= _columnPropertyChangedHandler;
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (IColumnViewModel columnDefinition in e.NewItems.OfType<IColumnViewModel>())
                    {
                        AddColumn(columnDefinition);
                    }
                }
            }

            // Requeries the rows but keeps the scroll position and the selection.
            RefreshGrid(true);
        }

        /// <summary>
        /// Detaches from the Columns collection, LoadData and the inner grid. DataGrid_Loaded
        /// reattaches them if it is loaded again.
        /// </summary>
        private void DataGrid_Unloaded(object sender, RoutedEventArgs e)
        {
            if (Columns != null)
            {
                var notifyCollectionChanged = Columns as INotifyCollectionChanged;
                if (notifyCollectionChanged != null)
                {
                    notifyCollectionChanged.CollectionChanged -= _collectionChangedHandler;
                }
            }

            //Unsubscribe from properties
            if (LoadData != null)
            {
                LoadData.DataRefreshed = null;
            }

            // The handler removes itself, and DataGrid_Loaded adds it back.
            Unloaded -= _unloadedHandler;
            _dataGrid.SelectionChanged -= _selectionChanged;
            _dataGrid.MouseDoubleClick -= _mouseDoubleClickEventHandler;
            _dataGrid.PreviewMouseDown -= _mouseDownEventHandler;
        }

        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Each handler is removed before it is added, so repeated Loaded events never attach
            // it twice.
            if (Columns is INotifyCollectionChanged notifyCollectionChanged)
            {
                notifyCollectionChanged.CollectionChanged -= _collectionChangedHandler;
                notifyCollectionChanged.CollectionChanged += _collectionChangedHandler;
            }

            if (LoadData != null)
            {
                LoadData.DataRefreshed = RefreshGrid;
            }

            Unloaded -= _unloadedHandler;
            Unloaded += _unloadedHandler;

            // _dataGrid is still null if Loaded comes before the template is applied.
            if (_dataGrid != null)
            {
                _dataGrid.SelectionChanged -= _selectionChanged;
                _dataGrid.SelectionChanged += _selectionChanged;
                _dataGrid.MouseDoubleClick -= _mouseDoubleClickEventHandler;
                _dataGrid.MouseDoubleClick += _mouseDoubleClickEventHandler;
                _dataGrid.PreviewMouseDown -= _mouseDownEventHandler;
                _dataGrid.PreviewMouseDown += _mouseDownEventHandler;
            }
        }

        #endregion Other Members
    }
}
