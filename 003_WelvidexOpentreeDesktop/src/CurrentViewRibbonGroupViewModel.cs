/*
 * Drives the ribbon group that lets a user pick, save, rename and delete column configurations for
 * one view and tick which columns its grid shows. On navigation it loads the view's column
 * definition tree into Columns, keeps a flat _index of the column nodes, and fills
 * AvailableColumnConfigurations from the server. Commands and messenger handlers then keep
 * Current, that list and UnsavedChanges in step. Saving and creating are delegated through
 * messages to a ColumnConfigurationPropertiesViewModel, which is rebuilt on each load. Grid layout
 * changes arriving as ColumnsUpdateMessage update positions and widths and mark the configuration
 * unsaved.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.WebApi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(typeof(ICurrentViewRibbonGroupViewModel))]
    internal class CurrentViewRibbonGroupViewModel : AbstractViewModel, ICurrentViewRibbonGroupViewModel
    {
        private readonly ICurrentViewRibbonGroupViewModelAggregateService _ioc;
        private readonly CurrentViewRibbonGroupViewModelInput _input;
        /// <summary>
        /// JSON snapshot of Current and the selected column definitions, taken when the search
        /// criteria panel opens and read back when it closes.
        /// </summary>
        private string _selectedNavigationColumns;
        /// <summary>
        /// Searching while the search criteria panel is shown and None after it is hidden; while
        /// Searching, selecting a configuration also sends a ColumnDefinitionMessage.
        /// </summary>
        private ColumnsRetrievalStatus _folderNavigationMode;
        private bool _isAvailableValuesOpen;
        private bool _hasAvailableValues;

        public IRibbonGroupHeaderViewModel Header { get; } = new CurrentViewRibbonGroupHeaderViewModel();

        public ObservableCollection<IColumnGroupViewModel> Columns { get; } = new ObservableCollection<IColumnGroupViewModel>();

        public ObservableCollection<ColumnConfigurationSummaryDto> AvailableColumnConfigurations { get; } = new ObservableCollection<ColumnConfigurationSummaryDto>();

        /// <summary>
        /// Only SetCurrentColumn assigns _current.
        /// </summary>
        public ColumnConfigurationSummaryDto Current => _current;

        public IColumnConfigurationPropertiesViewModel Properties
        {
            get => _properties;
            set
            {
                _properties = value;           
                OnPropertyChanged(nameof(Properties));
            }
        }

        public bool IsOpen
        {
            get => _isOpen;
            set
            {
                _isOpen = value;
                OnPropertyChanged(nameof(IsOpen));
            }
        }

        public bool UnsavedChanges
        {
            get => _unsavedChanges;
            set
            {
                _unsavedChanges = value;
                OnPropertyChanged(nameof(UnsavedChanges));
            }
        }

        public bool Enabled
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public bool Renaming
        {
            get => _renaming;
            set
            {
                _renaming = value;
                OnPropertyChanged(nameof(Renaming));
            }
        }

        /// <summary>
        /// Reads and writes the name on the current summary object itself, so when Current is an
        /// item of AvailableColumnConfigurations the list entry changes too; with no current
        /// configuration the getter returns null and the setter does nothing.
        /// </summary>
        public string Name
        {
            get => _current?.Name;
            set
            {
                if (_current is { })
                {
                    _current.Name = value;
                    OnPropertyChanged(nameof(Name));
                }
            }
        }

        public IViewModel CurrentSaveText
        {
            get => _currentSaveText;
            set
            {
                _currentSaveText = value;
                OnPropertyChanged(nameof(CurrentSaveText));
            }
        }

        public bool IsAvailableValuesOpen
        {
            get => _isAvailableValuesOpen;
            set
            {
                _isAvailableValuesOpen = value;
                OnPropertyChanged(nameof(IsAvailableValuesOpen));
            }
        }

        public bool HasAvailableValues
        {
            get => _hasAvailableValues;
            set
            {
                _hasAvailableValues = value;
                OnPropertyChanged(nameof(HasAvailableValues));
            }
        }

        public ICommand ShowColumnConfigurationCommand { get; }

        public ICommand SaveColumnConfigurationCommand { get; }

        public ICommand DeleteColumnConfigurationCommand { get; }

        public ICommand RenameColumnConfigurationCommand { get; }

        public ICommand SelectedValueChanged { get; }

        public ICommand EnterKeyCommand { get; }

        public ICommand LostFocusCommand { get; }

        public ICommand ConfigureColumn { get; }

        public ICommand ShowPropertiesColumnListCommand { get; }

        private bool _isEnabled = true;
        private ColumnConfigurationSummaryDto _current;
        /// <summary>
        /// Flat list of every configurable column node built by LoadConfigurationProperties, in the
        /// order the tree was walked; it lets selected columns be found without walking the tree,
        /// and it never holds icon columns.
        /// </summary>
        private readonly List<IConfigurableColumnViewModel> _index = new List<IConfigurableColumnViewModel>();
        private bool _renaming;
        private IViewModel _currentSaveText;
        private IColumnConfigurationPropertiesViewModel _properties;
        private bool _isOpen;
        private bool _unsavedChanges;

        public CurrentViewRibbonGroupViewModel(ICurrentViewRibbonGroupViewModelAggregateService ioc, CurrentViewRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));           

            // Closes the drop-down first, even when the argument isn't a summary, then selects the
            // chosen configuration and persists that choice.
            SelectedValueChanged = new RelayCommand(
                async o =>
                {
                    IsAvailableValuesOpen = false;
                    if (!(o is ColumnConfigurationSummaryDto))
                    {
                        return;
                    }
                    await SelectColumnConfiguration((ColumnConfigurationSummaryDto)o);
                },
                o => !IsBusy && Enabled && o is ColumnConfigurationSummaryDto);

            // Enabled only when something has changed; SaveChanges may switch to renaming and
            // return false instead of saving.
            SaveColumnConfigurationCommand = new RelayCommand(
               async o => await SaveChanges(),
               o => !IsBusy && Enabled && UnsavedChanges);

            // Deletes Current on the server, removes it from the list on the dispatcher, then
            // selects the first remaining entry; First throws if the list is empty. System default
            // configurations can't be deleted.
            DeleteColumnConfigurationCommand = new RelayCommand(
               async o =>
               {
                   OperationStarted();
                   try
                   {
                       await _ioc
                           .DeleteColumnConfigurationUow(new DeleteColumnConfigurationUowInput(_input.ViewId, Current, _input.Connection, _input.CancellationToken))
                           .Run();

                       await _dispatcherProvider.InvokeAsync(
                           () => AvailableColumnConfigurations.Remove(Current), cancellationToken: _input.CancellationToken);

                       await SelectColumnConfiguration(AvailableColumnConfigurations.First());
                   }
                   finally
                   {
                       OperationEnded();
                   }
               },
               o => !IsBusy && Enabled && Current?.Source != ContainerConfigurationSourceDto.SystemDefault);

            // Turns on renaming mode; the typed name is committed later by EnterKeyCommand or
            // LostFocusCommand through SetName. Not offered for the system default.
            RenameColumnConfigurationCommand = new RelayCommand(
                o =>
                {
                    Name = Current.Name;
                    if (!Renaming)
                    {
                        Renaming = true;
                    }
                },
                o => !IsBusy && Enabled && Current?.Source != ContainerConfigurationSourceDto.SystemDefault);

            // Both Enter and losing focus commit the typed text; blank text keeps these commands
            // disabled.
            EnterKeyCommand = new RelayCommand(
                async o => await SetName(o as string),
                o => !IsBusy && Enabled && !string.IsNullOrWhiteSpace(o as string));

            LostFocusCommand = new RelayCommand(
                async o => await SetName(o as string),
                o => !IsBusy && Enabled && !string.IsNullOrWhiteSpace(o as string));

            ShowPropertiesColumnListCommand = new RelayCommand(
                o => IsOpen = true,
                o => !IsBusy && Enabled);

            // Expects an IConfigurableColumnViewModel; any other argument throws at the cast. It
            // tells the view about the column and its ticked state and marks the configuration
            // unsaved.
            ConfigureColumn = new RelayCommand(
                o =>
                {
                    OperationStarted();
                    try
                    {
                        var config = (IConfigurableColumnViewModel)o;                        
                        _ioc.ApplicationMessenger.Send(new ColumnConfigurationChangedMessage(config.Column, config.IsSelected), _input.ViewId);
                        UnsavedChanges = true;
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                o => !IsBusy && Enabled);

            // On navigation: awaits the result, loads the tree for the configuration it reports,
            // clears UnsavedChanges, fetches the available configurations, replaces the list on
            // the dispatcher and makes the server's selected entry current. A null response skips
            // the tree load but still refreshes the list. A ViewNotFoundFault goes to the
            // view-not-found handler; any other exception propagates after OperationEnded.
            _ioc.ApplicationMessenger.Register<NodeNavigatedMessage>(
                this,
                _input.ViewId,
                true,
                async n =>
                {                   
                    OperationStarted();                    
                    try
                    {
                        try
                        {
                            var response = await n.NavigationTask;
                            if (response is { })
                            {
                                await LoadConfigurationProperties(new ColumnConfigurationSummaryDto
                                {
                                    Id = response.ContainerState.Configuration.Id,
                                    Name = response.ContainerState.Configuration.Name,
                                    Source = response.ContainerState.Configuration.Source   
                                });
                            }
                            UnsavedChanges = false;

                            var availableConfigurationsResponse = await _ioc.GetAvailableColumnConfigurationsUow(
                                          new GetAvailableColumnConfigurationsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken))
                                      .Run();
                            
                            HasAvailableValues = true;

                            await _dispatcherProvider.InvokeAsync(() =>
                            {
                                AvailableColumnConfigurations.Clear();
                                foreach (var column in availableConfigurationsResponse.ColumnConfigurations)
                                {
                                    AvailableColumnConfigurations.Add(column);
                                }
                            }, cancellationToken: _input.CancellationToken);

                            // FirstOrDefault yields null when the selected id isn't listed, and
                            // SetCurrentColumn then keeps the previous current configuration.
                            SetCurrentColumn(availableConfigurationsResponse.ColumnConfigurations.FirstOrDefault(col => col.Id == availableConfigurationsResponse.SelectedConfiguration));
                        }
                        catch (WebApiFaultException<ViewNotFoundFault> e)
                        {
                            await _ioc.ViewNotFoundExceptionHandler.HandleException(e);
                        }
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                false);

            // Registered without the view id, unlike most handlers here. It removes the listed
            // configuration with that id and, if it was current, makes the first remaining entry
            // current.
            _ioc.ApplicationMessenger.Register<ColumnConfigurationRemovedNotification>(
                this,
                true,
                async n =>
                {
                    OperationStarted();
                    try
                    {
                        var configuration = AvailableColumnConfigurations.FirstOrDefault(c => c.Id == n.ConfigurationId);
                        if (configuration is { })
                        {
                            await _dispatcherProvider.InvokeAsync(
                               () => AvailableColumnConfigurations.Remove(configuration), cancellationToken: _input.CancellationToken);
                        }
                        if (Current.Id == n.ConfigurationId)
                        {
                            await SelectColumnConfiguration(AvailableColumnConfigurations.First());
                        }
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                false);

            // Only adds configurations that aren't listed yet; an entry already in the list is
            // left as it is, name included.
            _ioc.ApplicationMessenger.Register<ColumnConfigurationUpdatedNotification>(
               this,
               true,
               async n =>
               {
                   OperationStarted();
                   try
                   {
                       var configuration = AvailableColumnConfigurations.FirstOrDefault(c => c.Id == n.Configuration.Id);
                       if (configuration is null)
                       {
                           configuration = new ColumnConfigurationSummaryDto
                           {
                               Id = n.Configuration.Id,
                               Name = n.Configuration.Name,
                               Source = n.Configuration.Source
                           };
                           await _dispatcherProvider.InvokeAsync(
                               () => AvailableColumnConfigurations.Add(configuration), cancellationToken: _input.CancellationToken);
                       }
                   }
                   finally
                   {
                       OperationEnded();
                   }
               },
               false);

            // Adds the created configuration when its id is new and then selects it in either
            // case, which persists the choice and rebuilds the tree.
            _ioc.ApplicationMessenger.Register<ColumnConfigurationCreatedMessage>(
                this,
                _input.ViewId,
                true,
                async n =>
                {                    
                    OperationStarted();
                    try
                    {
                        var configuration = AvailableColumnConfigurations.FirstOrDefault(c => c.Id == n.ColumnConfiguration.Id);
                        if (configuration is null)
                        {
                            configuration = new ColumnConfigurationSummaryDto
                            {
                                Id = n.ColumnConfiguration.Id,
                                Name = n.ColumnConfiguration.Name,
                                Source = n.ColumnConfiguration.Source
                            };
                            await _dispatcherProvider.InvokeAsync(
                                () => AvailableColumnConfigurations.Add(configuration), cancellationToken: _input.CancellationToken);
                        }
                        await SelectColumnConfiguration(configuration);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                false);            

            // Restores the configuration saved in the snapshot taken when the search panel opened,
            // then refreshes the view.
            _ioc.ApplicationMessenger.Register<HideSearchCriteriaPanelMessage>(
                this,
                _input.ViewId,
                true,
                async n =>
                {
                    OperationStarted();                    
                    try
                    {
                        // The mode is reset first so that SelectColumnConfiguration below doesn't
                        // send a ColumnDefinitionMessage.
                        _folderNavigationMode = ColumnsRetrievalStatus.None;
                        var selectedColumns = JsonConvert.DeserializeObject<(ColumnConfigurationSummaryDto, List<ColumnDefinition>)>(_selectedNavigationColumns, JsonSerializerConstants.State.WithObjectName);
                        await SelectColumnConfiguration(selectedColumns.Item1);
                        _ioc.ApplicationMessenger.Send(new RefreshMessage(), _input.ViewId);
                    }
                    finally
                    {
                        OperationEnded();
                    }
                },
                true);

            // Snapshots Current and the selected columns as JSON before entering search mode, for
            // the hide handler to restore.
            _ioc.ApplicationMessenger.Register<ShowSearchCriteriaPanelMessage>(
              this,
              _input.ViewId,
              true,
              n =>
              {
                  _selectedNavigationColumns = ToColumnsString();
                  _folderNavigationMode = ColumnsRetrievalStatus.Searching;
              },
              true);

            // Syncs selected nodes with the grid layout. Example: a selected node at position 2
            // whose grid column now sits at index 4 gets VisiblePosition 4, copies the grid width
            // into the column and its definition, and sets UnsavedChanges; a node whose index and
            // width already match is skipped.
            _ioc.ApplicationMessenger.Register<ColumnsUpdateMessage>(
              this,
              true,
              n =>
              {
                  var currentColumns = n.Columns.OfType<IGridColumnViewModel>();

                  foreach (var column in _index.Where(c=>c.IsSelected))
                  {
                      var gridCol = GetColumn(column);

                      if (gridCol != null)
                      {
                          // The index is taken in the full n.Columns list, which includes entries
                          // that aren't IGridColumnViewModel.
                          var position = n.Columns.IndexOf(gridCol);
                          if (column.VisiblePosition == position && column.Column.Width == gridCol.Width)
                          {
                              continue;
                          }
                          column.VisiblePosition = position;
                          column.Column.Width = column.Column.ColumnDefinition.Width = gridCol.Width;
                          UnsavedChanges = true;
                      }

                      // Also runs for selected nodes with no grid match, so WPF re-evaluates
                      // CanExecute, including Save's dependence on UnsavedChanges.
                      CommandManager.InvalidateRequerySuggested();
                  }

                  // Keyword columns match a grid column by keyword definition id; any other column
                  // matches the first grid column of exactly the same runtime type.
                  IGridColumnViewModel GetColumn(IConfigurableColumnViewModel column)
                  {
                      if (column.Column.ColumnDefinition is KeywordColumnDefinition keywordColumn)
                      {
                          return currentColumns.FirstOrDefault(col => col.ColumnDefinition is KeywordColumnDefinition gridKeywordColumn && gridKeywordColumn.Id.Equals(keywordColumn.Id));
                      }
                      return currentColumns.FirstOrDefault(col => col.GetType() == column.Column.GetType());
                  }
              },
              false);
        }
        
        /// <summary>
        /// Order: make it current, persist the choice on the server, rebuild the tree for it, clear
        /// UnsavedChanges, send ColumnDefinitionMessage when in search mode, then refresh the view.
        /// A null argument throws before any state changes.
        /// </summary>
        private async Task SelectColumnConfiguration(ColumnConfigurationSummaryDto columnConfiguration)
        {
            if (columnConfiguration is null)
            {
                throw new ArgumentNullException(nameof(columnConfiguration));
            }
            
            OperationStarted();            
            try
            {
                SetCurrentColumn(columnConfiguration);
                
                await _ioc
                    .SelectColumnConfigurationUow(new SelectColumnConfigurationUowInput(_input.ViewId, columnConfiguration, _input.Connection, _input.CancellationToken))
                    .Run();
                
                await LoadConfigurationProperties(columnConfiguration);
                    
                UnsavedChanges = false;

                if (_folderNavigationMode == ColumnsRetrievalStatus.Searching)
                {
                    _ioc.ApplicationMessenger.Send(new ColumnDefinitionMessage(_folderNavigationMode, GetSelectedColumnDefinitions()), _input.ViewId);
                }
                _ioc.ApplicationMessenger.Send(new RefreshMessage(), _input.ViewId);
            }
            finally
            {
                OperationEnded();
            }
        }
        
        /// <summary>
        /// Returns true only when a save message was sent. A system or user default is never
        /// overwritten: if renaming is on and the name is unique, a new configuration is requested;
        /// otherwise a free name is proposed and renaming is turned on. Any other configuration is
        /// updated when its name is non-empty and unique.
        /// </summary>
        public async Task<bool> SaveChanges()
        {           

            // Ordinal, case-sensitive comparison against every other entry's name; the current
            // entry is excluded by id.
            var nameIsUnique = !AvailableColumnConfigurations.Any(c => c.Id != Current.Id && string.Equals(c.Name, Name, StringComparison.Ordinal));
            if (Current.Source == ContainerConfigurationSourceDto.SystemDefault || Current.Source == ContainerConfigurationSourceDto.UserDefault)
            {
                if ((Renaming) && nameIsUnique)
                {
                    _ioc.ApplicationMessenger.Send(new SaveNewColumnConfigurationMessage(Name), _input.ViewId); 
                    UnsavedChanges = false;
                    return true;
                }
                else
                {
                    // Example: with Current named "Standard" and "Standard (1)" listed, the loop
                    // tries "Standard (1)", finds a name containing it, and ends on "Standard
                    // (2)". The test is a substring match, so any listed name that contains the
                    // candidate counts as taken.
                    var num = 0;
                    string name = string.Empty;
                    do
                    {
                        name = string.Format("{0} ({1})", Current.Name, ++num);
                    }
                    while (AvailableColumnConfigurations.Any(c => c.Name.Contains(name)));
                    // Through the Name setter the proposed name is written onto Current itself.
                    Name = name;
                }
                Renaming = true;
                return false;
            }
            else
            {
                if ((!string.IsNullOrEmpty(Name) && nameIsUnique))
                {
                    // Clearing and re-adding the same entries makes the collection raise change
                    // notifications for every item, so bound views re-read each entry, including a
                    // name changed through Name.
                    var availableConfigs = AvailableColumnConfigurations.ToList();
                    await _dispatcherProvider.InvokeAsync(() =>
                    {
                        AvailableColumnConfigurations.Clear();
                        foreach (var column in availableConfigs)
                        {
                            AvailableColumnConfigurations.Add(column);
                        }
                    }, cancellationToken: _input.CancellationToken);
                    _ioc.ApplicationMessenger.Send(new UpdateColumnConfigurationMessage(Current), _input.ViewId); 
                    UnsavedChanges = false;
                    return true;
                }
            }
            return false;
           
        }

        /// <summary>
        /// Only loads the tree for the given configuration; unlike SelectColumnConfiguration it
        /// neither persists the choice nor refreshes the view.
        /// </summary>
        public async Task Initialise(ColumnConfigurationSummaryDto configuration)
        {            
            await LoadConfigurationProperties(configuration);            
        }
        
        /// <summary>
        /// Fetches the view's column definition groups, then on the dispatcher replaces the
        /// properties view model and rebuilds Columns and _index from scratch. The group tree is
        /// walked with an explicit stack: top-level groups start with a null parent and go into
        /// Columns, and each child group is pushed with its parent node.
        /// </summary>
        private async Task LoadConfigurationProperties(ColumnConfigurationSummaryDto configuration)
        {
            if (configuration is null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            OperationStarted();
            try
            {
                SetCurrentColumn(configuration);

                var response = await _ioc.GetAllColumnDefinitions(new GetAllColumnDefinitionsUowInput(_input.ViewId, _input.Connection, _input.CancellationToken))
                    .Run();

                // The Stack constructor pushes in sequence order, so with groups A, B, C in the
                // response C is popped first and Columns ends up C, B, A; children are likewise
                // added to their parent in reverse.
                var stack = new Stack<(IColumnGroupViewModel Parent, ColumnDefinitionGroupDto Definition)>(response.ColumnDefinitionGroups.Select(i => ((IColumnGroupViewModel)null, i)));

                await _dispatcherProvider.InvokeAsync(() =>
                {
                    (Properties as ColumnConfigurationPropertiesViewModel)?.Dispose();                                        
                    Properties = _ioc.CreatePropertiesViewModel(new ColumnConfigurationPropertiesViewModelInput(this, configuration, _input.ViewId, _input.Connection, _input.CancellationToken));
                    
                    Columns.Clear();
                    _index.Clear();

                    while (stack.Any())
                    {                        
                        var (parent, dto) = stack.Pop();
                        var columnGroup = _ioc.CreateColumnDefinitionGroupViewModel(new ColumnGroupViewModelInput(dto.GroupType, dto.Name));
                        if (parent == null)
                        {
                            Columns.Add(columnGroup);
                        }
                        else
                        {
                            parent.Children.Add(columnGroup);
                            columnGroup.ParentNode = parent;
                        }

                        foreach (var col in dto.Columns)
                        {
                            // One definition can yield several grid columns; each gets its own
                            // node with that definition's visible position.
                            var columns = _ioc.ColumnFactory.CreateColumn(col.Column);
                            foreach (var column in columns)
                            {
                                // Icon columns get no node, so they appear neither in the picker
                                // nor in _index.
                                if (column is IIconColumnViewModel)
                                {                                    
                                    continue;
                                }
                                
                                // The name column can't be removed and is always ticked, whatever
                                // its saved Selected flag says.
                                var isRemovable = !(column is INameColumnViewModel);
                                var configurable = _ioc.CreateConfigurableColumnViewModel(new ConfigurableColumnViewModelInput(column, isRemovable, col.VisiblePosition));
                                configurable.IsSelected = col.Selected || column is INameColumnViewModel;
                                columnGroup.Children.Add(configurable);
                                _index.Add(configurable);
                            }
                        }
                        foreach (var dtoChild in dto.ChildGroups)
                        {
                            stack.Push((columnGroup, dtoChild));
                        }
                    }
                }, cancellationToken: _input.CancellationToken);
            }
            finally
            {
                OperationEnded();
            }            
        }

        /// <summary>
        /// Acts only while renaming: applies the typed name and tries to save. On success it leaves
        /// renaming mode and re-raises Current and Name through SetCurrentColumn; if SaveChanges
        /// returns false, for example on a duplicate name, renaming stays on.
        /// </summary>
        private async Task SetName(string name)
        {
            OperationStarted();
            try
            {
                if (Renaming)
                {
                    Name = name;
                    var saved = await SaveChanges();
                    if (saved)
                    {
                        Renaming = false;
                        SetCurrentColumn(Current);
                    }
                }
            }
            finally
            {
                OperationEnded();
            }            
        }

        private void SetCurrentColumn(ColumnConfigurationSummaryDto current)
        {
            // A null argument keeps the existing current configuration.
            _current = current ?? _current;
            // Object configurations get the plain save content and defaults get the save-as-new
            // content, matching SaveChanges, which updates the former and creates a new
            // configuration from the latter; any other source keeps the previous CurrentSaveText.
            switch (Current.Source)
            {
                case ContainerConfigurationSourceDto.UserObject:
                case ContainerConfigurationSourceDto.SystemObject:
                    CurrentSaveText = new CurrentViewSaveViewModel();
                    break;
                case ContainerConfigurationSourceDto.UserDefault:
                case ContainerConfigurationSourceDto.SystemDefault:
                    CurrentSaveText = new CurrentViewSaveNewViewModel();
                    break;
            }
            OnPropertyChanged(nameof(Current));
            OnPropertyChanged(nameof(Name));
        }

        /// <summary>
        /// Ties in VisiblePosition keep _index order because OrderBy is stable. The result feeds
        /// the properties view model when saving and the ColumnDefinitionMessage in search mode.
        /// </summary>
        public List<ColumnDefinition> GetSelectedColumnDefinitions()
        {
            return _index
                .Where(c => c.IsSelected)
                .OrderBy(c => c.VisiblePosition)
                .Select(c => c.Column.ColumnDefinition)
                .ToList();                
        }       

        private string ToColumnsString()
        {
            // The hide-search handler deserialises the same tuple shape with the same serializer
            // settings.
            return JsonConvert.SerializeObject((Current, GetSelectedColumnDefinitions()), JsonSerializerConstants.State.WithObjectName);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the properties view model this instance created and unregisters its own
        /// handlers.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                (Properties as ColumnConfigurationPropertiesViewModel)?.Dispose();
                _ioc.ApplicationMessenger.Unregister(this);
            }
        }
    }
}
