/*
 * Backs a paged, virtualized explorer grid that lists one navigated folder or view through a
 * GridDataLoader, pulling rows page by page from GetViewContentUow. Loaded rows are kept in a
 * shared list guarded by an async reader/writer lock. Navigation and page loads take the writer
 * side; notification, focus and selection handlers take the reader side. Messenger notifications
 * either patch cell values on loaded rows in place or schedule a delayed refresh/search. UI-bound
 * work such as column changes, row view model creation and selection updates is marshalled onto
 * the dispatcher.
 */
namespace Welvidex.Opentree.Desktop.ExplorerControl.GridView
{
    #region using directives
    using System;
    using System.Diagnostics;
    using Application;
    using Autofac.Extras.Bootstrap;
    using ContextMenu;
    using Common;
    using Navigation;
    using Nito.AsyncEx;
    using Serilog;
    using System.Windows.Threading;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Xceed.Wpf.DataGrid;
    using System.Collections;
    using System.Collections.Generic;
    using WebApi;
    using System.Windows;

    #endregion using directives

    /// <summary>
    /// Grid view model registered for IGridViewModel. Nearly all behaviour is wired in the
    /// constructor as messenger handlers and commands, which share the fields below.
    /// </summary>
    [IocType(typeof(IGridViewModel))]
    internal class GridViewModel : AbstractViewModel, IGridViewModel
    {
        #region Constructors

        /// <summary>
        /// Both arguments are required and are stored before any handler is registered, because the
        /// handlers read _ioc and _input when they run.
        /// </summary>
        public GridViewModel(IGridViewModelAggregateService ioc, GridViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Handle notifications from the background sync process
            _ioc.ApplicationMessenger.Register<ViewDocumentVersionChangedNotification>(this, true, async n =>
            {
                // This handler brackets its work with OperationStarted/OperationEnded. The early
                // return below still passes through the finally, so OperationEnded runs on every
                // path.
                OperationStarted();
                try
                {
                    // Only acts when the grid is showing a folder, and the notification's instance
                    // and parent ids both equal that folder's. Notifications for any other folder,
                    // or while a non-folder node is shown, are ignored.
                    if (_currentNode is IFolderNode currentFolder 
                     && n.InstanceId == currentFolder.InstanceId 
                     && n.ParentId == currentFolder.Id)
                    {
                        IDocumentRowItemViewModel rowItem;

                        // A reader lock is enough because the list itself is not changed here.
                        // Only the found row's Id and cell values are changed, which keeps out a
                        // concurrent navigation clear or page add.
                        using (await _rowItemLock.ReaderLockAsync(_input.CancellationToken))
                        {
                            // The row is looked up by the id it had before the new version. If
                            // that version's page has not been loaded, nothing happens.
                            rowItem = _rowItems.OfType<IDocumentRowItemViewModel>().FirstOrDefault(i => i.Id == n.PreviousVersionId);
                            if (rowItem == null)
                            {
                                return;
                            }

                            // Re-keys the row to the new document id, so later notifications and
                            // page loads that match on Id find this row rather than treating it as
                            // missing.
                            rowItem.Id = n.DocumentId;

                            foreach (var item in n.NewVersionRowItem.Subitems)
                            {
                                // A cell is updated only when its column definition has exactly
                                // the same runtime type as the subitem's column. Keyword and
                                // transition columns must also have the same definition Id,
                                // because several columns of one such type can exist at once.
                                var columns = rowItem.CellValue.Where(i =>
                                {
                                    var col = (IGridColumnViewModel)i.Column;
                                    var columnDefinition = col.ColumnDefinition;

                                    // Expected type
                                    var typesMatch = columnDefinition.GetType() == item.Column.GetType();
                                    if (!typesMatch)
                                    {
                                        // It doesn't match any subitems, don't update
                                        return false;
                                    }

                                    if (columnDefinition is KeywordColumnDefinition kcCol)
                                    {
                                        // If we are a keyword column, then make sure the Id match, same flavor keywords could be returned
                                        var subKCol = (KeywordColumnDefinition)item.Column;
                                        if (subKCol.Id != kcCol.Id)
                                        {
                                            // If not ignore
                                            return false;
                                        }
                                    }
                                    else if (columnDefinition is TransitionColumnDefinition tCol)
                                    {
                                        // If we are a transition column, then make sure the Id match, same flavor transitions could be returned
                                        var subTCol = (TransitionColumnDefinition)item.Column;
                                        if (subTCol.Id != tCol.Id)
                                        {
                                            // If not ignore
                                            return false;
                                        }
                                    }

                                    return true;
                                });

                                // A subitem can match zero, one or several cells. Each match
                                // receives the same value.
                                foreach (var col in columns)
                                {
                                    col.UpdateValue(item.Value);
                                }
                            }

                            // Handle 3D/Checked status
                            rowItem.UpdateCheckedStatus(n.NewVersionRowItem.Subitems);
                            // Re-runs selection handling with the current selection, so listeners
                            // get a fresh RowSelectionChangedMessage that reflects the new
                            // version. Passing SelectedItems itself removes and adds nothing; it
                            // only resends the message.
                            await _dispatcherProvider.InvokeAsync(() => SelectionChangedImpl(SelectedItems), DispatcherPriority.Normal, _input.CancellationToken);
                        }
                    }
                }
                finally
                {
                    OperationEnded();
                }
            });

            // Same folder filter as the version-change handler, but the row is found by its
            // unchanged DocumentId. Checked status is updated before the cell values, and no
            // selection message is sent.
            _ioc.ApplicationMessenger.Register<ViewDocumentUpdatedNotification>(this, true, async n =>
            {
                if (_currentNode is IFolderNode currentFolder 
                 && n.InstanceId == currentFolder.InstanceId 
                 && n.ParentId == currentFolder.Id)
                {                       
                    using (await _rowItemLock.ReaderLockAsync(_input.CancellationToken))
                    {
                        var rowItem = _rowItems.OfType<IDocumentRowItemViewModel>().FirstOrDefault(i => i.Id == n.DocumentId);
                        if (rowItem == null)
                        {
                            return;
                        }

                        // Handle 3D/Checked status
                        rowItem.UpdateCheckedStatus(n.SubItems);

                        foreach (var item in n.SubItems)
                        {
                            // Identical matching rule to the version-change handler: exact
                            // definition type, plus an equal Id for keyword and transition
                            // columns.
                            var columns = rowItem.CellValue.Where(i =>
                            {
                                var col = (IGridColumnViewModel)i.Column;
                                var columnDefinition = col.ColumnDefinition;

                                // Expected type
                                var typesMatch = columnDefinition.GetType() == item.Column.GetType();
                                if (!typesMatch)
                                {
                                    // It doesn't match any subitems, don't update
                                    return false;
                                }

                                if (columnDefinition is KeywordColumnDefinition kcCol)
                                {
                                    // If we are a keyword column, then make sure the Id match, same flavor keywords could be returned
                                    var subKCol = (KeywordColumnDefinition)item.Column;
                                    if (subKCol.Id != kcCol.Id)
                                    {
                                        // If not ignore
                                        return false;
                                    }
                                }
                                else if (columnDefinition is TransitionColumnDefinition tCol)
                                {
                                    // If we are a transition column, then make sure the Id match, same flavor transitions could be returned
                                    var subTCol = (TransitionColumnDefinition)item.Column;
                                    if (subTCol.Id != tCol.Id)
                                    {
                                        // If not ignore
                                        return false;
                                    }
                                }

                                return true;
                            });

                            foreach (var col in columns)
                            {
                                col.UpdateValue(item.Value);
                            }
                        }
                    }
                }
            });

            // Structural changes (document removed or added) are not patched in place. They only
            // trigger Refresh for this view, which defers the reload.
            _ioc.ApplicationMessenger.Register<ViewDocumentRemovedNotification>(this, true, n =>
            {
                if (n.ViewId == _input.ViewId)
                {
                    Refresh();
                }
            });

            _ioc.ApplicationMessenger.Register<ViewDocumentAddedNotification>(this, true, n =>
            {
                if (n.ViewId == _input.ViewId)
                {
                    Refresh();
                }
            });

            // Folder updates schedule a refresh for this view. When a loaded folder row with the
            // given FolderId exists, its cells are also patched at once, whatever the target view.
            _ioc.ApplicationMessenger.Register<ViewFolderUpdatedNotification>(this, true, async n =>
            {
                if (n.ViewId == _input.ViewId)
                {
                    Refresh();
                }

                using (await _rowItemLock.ReaderLockAsync(_input.CancellationToken))
                {
                    // Only folder rows are searched, so a document with the same Id is never
                    // touched here.
                    var rowItem = _rowItems.OfType<IFolderRowItemViewModel>().FirstOrDefault(i => i.Id == n.FolderId);
                    if (rowItem == null)
                    {
                        return;
                    }

                    foreach (var item in n.SubItems)
                    {
                        // Unlike the document handlers, only keyword columns get the extra Id
                        // check. Other same-type columns all take the subitem's value.
                        var columns = rowItem.CellValue.Where(i =>
                        {
                            var col = (IGridColumnViewModel)i.Column;
                            var columnDefinition = col.ColumnDefinition;

                            // Expected type
                            var typesMatch = columnDefinition.GetType() == item.Column.GetType();
                            if (!typesMatch)
                            {
                                // It doesn't match any subitems, don't update
                                return false;
                            }

                            if (columnDefinition is KeywordColumnDefinition kcCol)
                            {
                                // If we are a keyword column, then make sure the Id match, same flavor keywords could be returned
                                var subKCol = (KeywordColumnDefinition)item.Column;
                                if (subKCol.Id != kcCol.Id)
                                {
                                    // If not ignore
                                    return false;
                                }
                            }

                            return true;
                        });

                        foreach (var col in columns)
                        {
                            col.UpdateValue(item.Value);
                        }
                    }
                }
            });

            // Folder removal and addition, like document removal and addition, only schedule a
            // refresh for the matching view.
            _ioc.ApplicationMessenger.Register<ViewFolderRemovedNotification>(this, true, n =>
            {
                if (n.ViewId == _input.ViewId)
                {
                    Refresh();
                }
            });

            // Refresh is debounced through a DelayedTask, so a burst of these notifications
            // replaces the pending task instead of stacking reloads.
            _ioc.ApplicationMessenger.Register<ViewFolderAddedNotification>(this, true, n =>
            {
                if (n.ViewId == _input.ViewId)
                {
                    Refresh();
                }
            });

            // Hook up to message so we know when to Update with new content.
            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(this, _input.ViewId, true, async n =>
            {
                // _currentNode is assigned before the navigation task is awaited, so document
                // notifications are already filtered against the new node while its content is
                // still loading.
                OperationStarted();
                _currentNode = n.Node;
                try
                {
                    NavigateToResponse navigateNodeResult;
                    
                    try
                    {
                        // A null response means the target no longer exists. The method returns
                        // without touching columns or rows; the finally still ends the operation.
                        navigateNodeResult = await n.NavigationTask;
                        if (navigateNodeResult == null)
                        {
                            // The view no longer exists.
                            // IsNotFound flag should be set so that user will see appropriate error message.
                            return;
                        }

                        // The writer lock keeps page loads and every notification handler out
                        // while the row list is cleared and rebuilt. That way no handler sees rows
                        // from the previous node.
                        using (await _rowItemLock.WriterLockAsync(_input.CancellationToken))
                        {
                            // Column and selection changes run on the dispatcher because Columns
                            // and SelectedItems are bound collections.
                            await _dispatcherProvider.InvokeAsync(() =>
                            {
                                try
                                {
                                    // Refresh is suspended on the loader while Columns is rebuilt.
                                    // It is switched back on once the columns are in place, and
                                    // again in the finally so that an exception cannot leave it
                                    // suspended.
                                    ItemsSource.SuspendRefresh = true;

                                    // Clear previous version of the columns collection
                                    _rowItems.Clear();
                                    Columns.Clear();

                                    // Make sure we add the name column first so that we have consistent presentation
                                    var nameCol = navigateNodeResult.ContainerState.Configuration.Columns.FirstOrDefault(c => c is NameColumnDefinition);
                                    if (nameCol != null)
                                    {
                                        var nameColumns = _ioc.ColumnFactory.CreateColumn(nameCol);
                                        foreach (var column in nameColumns)
                                        {
                                            AddColumn(column);
                                        }
                                    }

                                    // Generate and bind to columns
                                    foreach (var col in navigateNodeResult.ContainerState.Configuration.Columns.Except(new[] { nameCol }))
                                    {
                                        // Removing nameCol via Except keeps the name column from
                                        // being added twice. Except also drops repeated
                                        // definitions, so each distinct definition is added once.
                                        var columns = _ioc.ColumnFactory.CreateColumn(col);
                                        foreach (var column in columns)
                                        {
                                            AddColumn(column);
                                        }
                                    }

                                    ItemsSource.SuspendRefresh = false;

                                    // Selection is reset because the previous rows are gone.
                                    // SelectedIndex -1 means no row, so a later Next focus request
                                    // moves to index 0.
                                    SelectedItems.Clear();
                                    SelectedIndex = -1;

                                    // The total row count given to the loader is the sum of the
                                    // four statistics, e.g. 10 documents + 3 folders + 0 instances
                                    // + 1 set = 14 rows.
                                    RowCount = navigateNodeResult.Statistics.DocumentCount + navigateNodeResult.Statistics.FolderCount + navigateNodeResult.Statistics.InstanceCount + navigateNodeResult.Statistics.SetCount;

                                    // Notify data has been refreshed so that the page index / scroll position gets reset
                                    ItemsSource?.DataRefreshed?.Invoke(false);
                                }
                                finally
                                {
                                    ItemsSource.SuspendRefresh = false;
                                }
                            }, DispatcherPriority.Normal, _input.CancellationToken);
                        }
                    }
                    catch (WebApiFaultException<ViewNotFoundFault> e)
                    {
                        // The view no longer exists.
                        // IsNotFound flag should be set so that user will see appropriate error message.
                        await _ioc.ViewNotFoundExceptionHandler.HandleException(e);
                        // Only ViewNotFoundFault is handled here, by passing it to the shared
                        // handler. Other exceptions from the navigation task propagate after the
                        // finally ends the operation.
                        return;
                    }
                }
                finally
                {
                    OperationEnded();
                }
            });

            _ioc.ApplicationMessenger.Register<GridItemFocusChangeMessage>(this, _input.ViewId, true, async n =>
            {
                // With RowCount below 1 no request moves focus, including a filename request.
                if (RowCount < 1)
                {
                    // No content to focus
                    return;
                }

                // Next stops at the last row: with RowCount 5 and SelectedIndex 4 nothing changes.
                // Previous stops at index 0. Neither path sends a selection message.
                if (n.Direction == GridItemFocusDirection.Next && SelectedIndex < RowCount - 1)
                {
                    SelectedIndex++;
                }
                else if (n.Direction == GridItemFocusDirection.Previous && SelectedIndex > 0)
                {
                    SelectedIndex--;
                }
                else if (n.Direction == GridItemFocusDirection.Filename)
                {
                    IRowItemViewModel selectedRow;
                    // The filename search only covers rows loaded so far. The comparison ignores
                    // case, and the first match wins.
                    using (await _rowItemLock.ReaderLockAsync(_input.CancellationToken))
                    {
                        selectedRow = _rowItems.FirstOrDefault(row => row.GetName()
                                                                         .Equals(n.Filename, StringComparison.OrdinalIgnoreCase));
                        if (selectedRow != null)
                        {
                            // We found an item with matching filename
                            SelectedIndex = _rowItems.IndexOf(selectedRow);
                            // SelectedIndex is the row's position in _rowItems, which follows load
                            // order. The found row then becomes the whole selection.
                            await _dispatcherProvider.InvokeAsync(() => SelectionChangedImpl(new[] { selectedRow }), DispatcherPriority.Normal, _input.CancellationToken);
                        }
                    }
                }
            });

            // Columns are changed on the dispatcher while a reader lock blocks navigation and page
            // loads. The row list itself is not altered here.
            _ioc.ApplicationMessenger.Register<ColumnConfigurationUpdatedNotification>(this, true, async n =>
            {
                if (n.ViewId != _input.ViewId)
                {
                    // Notification is for another view, disregard
                    return;
                }

                using (await _rowItemLock.ReaderLockAsync(_input.CancellationToken))
                {
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        // Add
                        foreach (var addedColumn in n.AddedColumns)
                        {
                            var columns = _ioc.ColumnFactory.CreateColumn(addedColumn);
                            foreach (var column in columns)
                            {
                                AddColumn(column);
                            }
                        }

                        // Remove
                        foreach (var removedColumn in n.RemovedColumns)
                        {
                            // Removed definitions are turned into fresh column view models, so
                            // RemoveColumn must match existing columns by type or keyword Id, not
                            // by reference.
                            var columns = _ioc.ColumnFactory.CreateColumn(removedColumn);
                            foreach (var column in columns)
                            {
                                RemoveColumn(column);
                            }
                        }

                        // Values for the new columns are applied only to document rows that have
                        // an entry with the same Id in AddedColumnRowValues. Other rows keep their
                        // current values.
                        if (n.AddedColumns.Any())
                        {
                            // Set the new row values
                            foreach (var rowItem in _rowItems.OfType<IDocumentRowItemViewModel>())
                            {
                                var newRowValues = n.AddedColumnRowValues.FirstOrDefault(added => added.Id == rowItem.Id);
                                if (newRowValues != null)
                                {
                                    rowItem.UpdateColumnValues(newRowValues.Subitems);
                                }
                            }
                        }
                    }, DispatcherPriority.Normal, _input.CancellationToken);
                }
            });

            // A column ticked or unticked in the column configuration of this view
            _ioc.ApplicationMessenger.Register<ColumnConfigurationChangedMessage>(this, _input.ViewId, true, async n =>
            {
                // A single column toggled in the configuration is added or removed as given. It is
                // not expanded through the column factory.
                await _dispatcherProvider.InvokeAsync(() =>
                {
                    if (n.Selected)
                    {
                        AddColumn(n.Column);
                    }
                    else
                    {
                        RemoveColumn(n.Column);
                    }
                }, DispatcherPriority.Normal, _input.CancellationToken);
            });

            // Hook up to allow gridview to receive instruction to select a row
            _ioc.ApplicationMessenger.Register<SelectGridRowMessage>(this, _input.ViewId, true, async n =>
            {
                // Clear yields null, which clears the loader selection and skips the selection
                // message. SelectUnselected yields loaded rows whose Id is not already selected.
                // Any other type yields every loaded row.
                IRowItemViewModel[] selectedRows;

                using (await _rowItemLock.ReaderLockAsync(_input.CancellationToken))
                {
                    selectedRows = n.SelectType != SelectGridRow.Clear
                                    ? _rowItems
                                           .Where(item => n.SelectType != SelectGridRow.SelectUnselected
                                                       || !SelectedItems.Any(s => s.Id == item.Id))
                                           .ToArray()
                                    : null;

                    // Selection on the loader is applied to the loaded rows only, so rows in pages
                    // not yet fetched are not included.
                    ItemsSource?.Select(_rowItems, selectedRows);

                    // The message is sent only when at least one row was chosen. A Clear, or a
                    // SelectUnselected with nothing left to add, does not update SelectedItems
                    // here.
                    if (selectedRows?.Length > 0)
                    {
                        await _dispatcherProvider.InvokeAsync(() => SelectionChangedImpl(selectedRows), DispatcherPriority.Normal, _input.CancellationToken);
                    }
                }
            });

            // Hook up to allow gridview to receive instruction to show find grid vs a search grid
            _ioc.ApplicationMessenger.Register<ShowSearchCriteriaPanelMessage>(this, _input.ViewId, true, n => _searching = true);

            // _searching decides whether a later Refresh sends a search run or a plain refresh.
            _ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(this, _input.ViewId, true, n => _searching = false);

            // The loader asks for the item count, answered from RowCount, and for pages of items,
            // which are fetched by GetNextPage.
            ItemsSource = new GridDataLoader
            {
                QueryItemCount = args => args.Count = RowCount,
                QueryItems = args => GetNextPage(args),
            };

            // Navigates only on a left-button double click over a wrapped row. The command is
            // disabled while IsBusy is true.
            MouseDoubleClickCommand = new RelayCommand(o =>
            {
                if (o is MouseClickArgs args
                 && args.LeftButtonPressed
                 && args.DataContext is DataWrapper<IRowItemViewModel> row)
                {
                    NavigateImpl(row.Data);
                }
            }, o => !IsBusy);

            // The command parameter may hold wrapped rows, bare row view models or both;
            // SelectionChangedImpl accepts either kind.
            SelectionChangedCommand = new RelayCommand(o => SelectionChangedImpl((IEnumerable)o), o => !IsBusy);

            ContextMenuOpenCommand = new RelayCommand(async o =>
            {
                try
                {
                    Log.Debug(this + ": Context menu open command start");
                    // The command parameter must be a PopupOpenArgs; any other type throws
                    // InvalidCastException here.
                    var args = (PopupOpenArgs)o;
                    // The returned menu is stored in ContextMenu. The callback passed to the
                    // provider raises the popup's Closed action on the dispatcher once the menu
                    // completes.
                    ContextMenu = await _input.ContextMenuProvider.GetGridViewMenu(() =>
                    {
                        Log.Debug(this + ": Context menu completed");

                        // This is to get around a WPF bug, where the opened event is fired by the control after the
                        // command is invoked.
                        _dispatcherProvider.Invoke(() =>
                        {
                            args.Closed?.Invoke();
                        });
                    });
                }
                finally
                {
                    Log.Debug(this + ": Context menu open command complete");
                }
            }, o => !IsBusy);

            HeaderMovedCommand = new RelayCommand(o =>
            {
                // The parameter is expected to be the reordered column view models. They are
                // copied into a list before being sent in a ColumnsUpdateMessage.
                var columnVms = (IEnumerable<IColumnViewModel>)o;
                _ioc.ApplicationMessenger.Send(new ColumnsUpdateMessage(columnVms.ToList()));
            }, o => !IsBusy);
        }

        #endregion Constructors

        /// <summary>
        /// Aggregate of factories and services: messenger, column factory, unit-of-work and row
        /// view model creators.
        /// </summary>
        private readonly IGridViewModelAggregateService _ioc;
        /// <summary>
        /// Per-instance input: the view id that scopes most messages, the connection, the
        /// cancellation token and the context menu provider.
        /// </summary>
        private readonly GridViewModelInput _input;

        /// <summary>
        /// Row view models loaded so far, across all fetched pages, in load order. The list is
        /// cleared on each navigation, and there is at most one entry per Id.
        /// </summary>
        private readonly List<IRowItemViewModel> _rowItems = new List<IRowItemViewModel>();
        /// <summary>
        /// Writers are navigation and page loading. Readers are the notification, focus, column and
        /// row-selection handlers.
        /// </summary>
        private readonly AsyncReaderWriterLock _rowItemLock = new AsyncReaderWriterLock();

        private ISystemImageList _imageList;
        private ILoadData _itemsSource;
        private IGridColumnViewModel _sortColumn;
        /// <summary>
        /// Node from the latest navigation; document notifications are compared against it.
        /// </summary>
        private ITreeNodeViewModel _currentNode;
        private IContextMenu _contextMenu;
        private int _rowCount;
        private int _selectedIndex;
        private bool _searching;
        /// <summary>
        /// Pending delayed refresh; Refresh replaces it.
        /// </summary>
        private DelayedTask _refreshTask;

        /// <summary>
        /// Created on first access with small icons, then reused.
        /// </summary>
        public ISystemImageList ImageList => _imageList ?? (_imageList = _ioc.SystemImageList(new SystemImageListInput(SystemImageListSize.Small)));

        public ILoadData ItemsSource
        {
            get => _itemsSource;

            set
            {
                _itemsSource = value;
                OnPropertyChanged();
            }
        }

        public int RowCount
        {
            get => _rowCount;

            set
            {
                _rowCount = value;
                OnPropertyChanged();
            }
        }

        public IGridColumnViewModel SortColumn
        {
            get => _sortColumn;

            set
            {
                _sortColumn = value;
                OnPropertyChanged();
            }
        }

        public int SelectedIndex
        {
            get => _selectedIndex;

            set
            {
                _selectedIndex = value;
                OnPropertyChanged();
            }
        }

        public IContextMenu ContextMenu
        {
            get => _contextMenu;

            private set
            {
                // Assigning the same menu instance again raises no property change.
                if (ContextMenu == value)
                {
                    return;
                }

                _contextMenu = value;
                OnPropertyChanged();
            }
        }

        public IList<IRowItemViewModel> SelectedItems { get; } = new ObservableCollection<IRowItemViewModel>();

        public ObservableCollection<IColumnViewModel> Columns { get; } = new ObservableCollection<IColumnViewModel>();

        public ICommand MouseDoubleClickCommand { get; }

        public ICommand SelectionChangedCommand { get; }

        public ICommand ContextMenuOpenCommand { get; }

        public ICommand HeaderMovedCommand { get; }

        /// <summary>
        /// Loader callback that fetches one page, e.g. StartIndex 100 and RequestedItemCount 50
        /// request rows 100–149 of the view.
        /// </summary>
        private async Task GetNextPage(QueryItemsEventArgs args)
        {
            if (args == null)
            {
                throw new ArgumentNullException(nameof(args));
            }

            OperationStarted();
            try
            {
                var firstRow = args.AsyncQueryInfo.StartIndex;
                var pageRows = args.AsyncQueryInfo.RequestedItemCount;

                // The page is fetched through the view content unit of work, using this grid's
                // view id, connection and cancellation token.
                var getContentResult = await _ioc.GetViewContentUow(new GetViewContentUowInput(_input.ViewId, firstRow, pageRows, _input.Connection, _input.CancellationToken)).Run();

                // Row view models are created on the dispatcher and wrapped in DataWrapper for the
                // grid.
                var rowItems = await _dispatcherProvider.InvokeAsync(() =>
                                                                     getContentResult.Content
                                                                                     .Select(i => DataWrapper<IRowItemViewModel>.CreateFrom(CreateRowItem(i)))
                                                                                     .ToArray(),
                                                                     DispatcherPriority.Normal,
                                                                     _input.CancellationToken);

                // New rows are added under the writer lock, so they cannot interleave with a
                // navigation clear. A row whose Id is already present is not added again, and the
                // first instance is kept.
                using (await _rowItemLock.WriterLockAsync(_input.CancellationToken))
                {
                    foreach (var rowItem in rowItems.Select(row => row.Data))
                    {
                        if (!_rowItems.Any(row => row.Id == rowItem.Id))
                        {
                            _rowItems.Add(rowItem);
                        }
                    }

                    // EndQuery completes the loader request on the dispatcher with every wrapped
                    // row fetched for this page.
                    await _dispatcherProvider.InvokeAsync(() =>
                                                          {
                                                              var argsAsyncQueryInfo = args.AsyncQueryInfo;
                                                              object[] objArray = rowItems;
                                                              argsAsyncQueryInfo.EndQuery(objArray);
                                                          },
                                                          DispatcherPriority.Normal,
                                                          _input.CancellationToken);
                }
                
            }
            finally
            {
                OperationEnded();
            }
        }

        /// <summary>
        /// Maps a row DTO to its view model. The cases are tested in order and the first matching
        /// type wins; any other type throws UnknownRowTypeException.
        /// </summary>
        private IRowItemViewModel CreateRowItem(RowItemDto rowItem)
        {
            if (rowItem == null)
            {
                throw new ArgumentNullException(nameof(rowItem));
            }

            switch (rowItem)
            {
                // Instance rows take only their id and subitems. Folder rows also read their
                // instance id from the subitems. Set and document rows also read the parent folder
                // id, and document rows also get the connection's identity.
                case InstanceRowItemDto instanceRowItem:
                    return _ioc.CreateInstanceRowItemViewModel(
                        new InstanceRowItemViewModelInput(instanceRowItem.Id,
                                                          instanceRowItem.Subitems));

                case FolderRowItemDto folderRowItem:
                    return _ioc.CreateFolderRowItemViewModel(
                        new FolderRowItemViewModelInput(folderRowItem.Subitems.GetInstanceId(),
                                                        folderRowItem.Id,
                                                        folderRowItem.Subitems));

                case SetRowItemDto setRowItem:
                    return  _ioc.CreateSetRowItemViewModel(
                        new SetRowItemViewModelInput(setRowItem.Subitems.GetInstanceId(),
                                                     setRowItem.Subitems.GetParentFolderId(),
                                                     setRowItem.Id,
                                                     setRowItem.Subitems));

                case DocumentRowItemDto docRowItem:
                    return _ioc.CreateDocumentRowItemViewModel(
                        new DocumentRowItemViewModelInput(docRowItem.Subitems.GetInstanceId(),
                                                          docRowItem.Subitems.GetParentFolderId(),
                                                          docRowItem.Id,
                                                          docRowItem.Subitems,
                                                          _input.Connection.Identity()));

                default:
                    throw new UnknownRowTypeException();
            }
        }

        /// <summary>
        /// Sends a RowNavigationMessage for the row unless the row is marked deleted.
        /// </summary>
        private void NavigateImpl(IRowItemViewModel rowItemViewModel)
        {
            if (rowItemViewModel == null)
            {
                throw new ArgumentNullException(nameof(rowItemViewModel));
            }

            try
            {
                // Busy state is raised on both this grid and the row, and lowered in reverse order
                // in the finally, including after the early return.
                OperationStarted();
                rowItemViewModel.OperationStarted();

                // A row is treated as deleted when it has a DeletedColumnDefinition cell whose
                // value converts to true. Such rows are not navigated.
                var col = rowItemViewModel.ColumnData.FirstOrDefault(subitem => subitem.Column is DeletedColumnDefinition);

                if (col != null && col.Value.ToBoolean() == true)
                {
                    return;
                }

                _ioc.ApplicationMessenger.Send(new RowNavigationMessage(rowItemViewModel), _input.ViewId);
            }
            finally
            {
                rowItemViewModel.OperationEnded();
                OperationEnded();
            }
        }

        /// <summary>
        /// Makes SelectedItems match the given set and broadcasts the result. For example, current
        /// {A, B} and incoming {B, C} removes A and adds C, giving {B, C}.
        /// </summary>
        private void SelectionChangedImpl(IEnumerable selectedItems)
        {
            if (selectedItems == null)
            {
                throw new ArgumentNullException(nameof(selectedItems));
            }

            // Wrapped rows are unwrapped and combined with any bare row view models, with
            // duplicates removed by Union.
            var added = selectedItems.OfType<DataWrapper<IRowItemViewModel>>()
                                     .Select(dw => dw.Data)
                                     .Union(selectedItems.OfType<IRowItemViewModel>());

            // Remove removed items
            foreach (var removed in SelectedItems.Except(added).ToList())
            {
                // The removals are copied to a list first, because SelectedItems is changed while
                // they are looped over.
                SelectedItems.Remove(removed);
            }

            foreach (var item in added)
            {
                if (!SelectedItems.Contains(item))
                {
                    SelectedItems.Add(item);
                }
            }

            Log.Debug("Grid View Send Row selection change notification");
            // Listeners receive a snapshot list rather than the live collection.
            _ioc.ApplicationMessenger.Send(new RowSelectionChangedMessage(SelectedItems.ToList()), _input.ViewId);
            Log.Debug("Grid View Done Row selection change notification");
        }

        /// <summary>
        /// Keyword columns are matched by definition Id. Every other column is matched by the
        /// runtime type of its view model, so removing one non-keyword column removes every column
        /// of that view model type.
        /// </summary>
        private void RemoveColumn(IGridColumnViewModel column)
        {
            if (column == null)
            {
                throw new ArgumentNullException(nameof(column));
            }
            var removed = Columns.OfType<IGridColumnViewModel>()
                                 .Where(i =>
                                 {
                                     if(i is IKeywordColumnViewModel && column is IKeywordColumnViewModel)
                                     {
                                         return ((KeywordColumnDefinition)i.ColumnDefinition).Id == ((KeywordColumnDefinition)column.ColumnDefinition).Id;
                                     }
                                     var type = i.GetType();
                                     return column.GetType() == type;
                                 })
                                 .ToList();

            foreach (var remove in removed)
            {
                Columns.Remove(remove);
            }
        }

        /// <summary>
        /// Appends without checking for an existing equal column. Navigation clears Columns before
        /// adding, and column updates rely on the matching remove.
        /// </summary>
        private void AddColumn(IGridColumnViewModel column)
        {
            if (column == null)
            {
                throw new ArgumentNullException(nameof(column));
            }

            Columns.Add(column);
        }

        /// <summary>
        /// Cancels and disposes any pending refresh task, then schedules a new one with a
        /// one-second delay. Only the latest task is kept in _refreshTask.
        /// </summary>
        private void Refresh()
        {
            _refreshTask?.Cancel();
            _refreshTask?.Dispose();

            _refreshTask = new DelayedTask(ct =>
            {
                // While the search panel is shown, a search is re-run (RunSearchMessage with
                // false) instead of a plain refresh, keeping the grid showing search results.
                if (_searching)
                {
                    _ioc.ApplicationMessenger.Send(new RunSearchMessage(false), _input.ViewId);
                }
                else
                {
                    _ioc.ApplicationMessenger.Send(new RefreshMessage(), _input.ViewId);
                }
            }, TimeSpan.FromSeconds(1));
        }
    }
}
