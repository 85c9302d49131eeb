/*
 * Drives the export files step for one or more selected task items. Initialise fetches the export
 * action for the first item, then loads all column definitions of the action's view. It turns them
 * into a map from column definition to the display name shown in the grid. The ExportNative,
 * ExportAttached and ExportCurrentView choices are bound to plain properties. Next posts those
 * choices and the map once for each item. Dispose unregisters the instance from the application
 * messenger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Logging;

namespace Welvidex.Opentree.Desktop
{    
   using ICommand = System.Windows.Input.ICommand;

   [IocType(Key = "SelectExportFilesActionIdentifier")]
   internal class SelectExportFilesActionViewModel : AbstractViewModel, ISelectExportFilesActionViewModel
   {
       private readonly ISelectExportFilesActionViewModelAggregateService _ioc;

       private readonly ActionViewModelInput _input;

       public bool AllowAutoselect => true;

       public bool SupportsMultiple => true;

       public ActionInformation ActionInformation => _input.ActionInformation;

       public IList<ActionTaskItem> Items => _input.Items;

       public bool IsFinalAction => false;

       public bool ExportNative { get; set; }

       public bool ExportAttached { get; set; }

       public bool ExportCurrentView { get; set; }

       public ICommand Back { get; }

       public ICommand Next { get; }

       /// <summary>
       /// Filled by Initialise and read by NextImpl. If Next runs before Initialise has finished,
       /// the map can still be empty or partly filled.
       /// </summary>
       private Dictionary<ColumnDefinition, string> _columnDefinitionDisplayNames = new Dictionary<ColumnDefinition, string>();

        public SelectExportFilesActionViewModel(ISelectExportFilesActionViewModelAggregateService ioc, ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            
            // Next is enabled only when nothing is running and at least one of the three export
            // options is checked.
            Next = new RelayCommand(async o => { await NextImpl(); }, o => !IsBusy && (ExportNative || ExportAttached || ExportCurrentView));
        }

        public async Task Initialise()
        {
            // Uses only the first item, so Items must contain at least one entry, or First throws.
            // Unlike NextImpl, this method does not mark the view model busy.
            var workingCopyGetResponse = await _ioc.SelectExportFilesActionGetUow(new SelectExportFilesActionGetUowInput(ActionInformation, _input.Items.First(), _input.Connection, _input.CancellationToken)).Run();

            var columnDefinitionsResponse = await _ioc.GetAllColumnDefinitions(new Core.GetAllColumnDefinitionsUowInput(ActionInformation.ViewId, _input.Connection, _input.CancellationToken)).Run();

            GetColumnDefinitionDisplayName(columnDefinitionsResponse.ColumnDefinitionGroups);
        }

        /// <summary>
        /// Walks the group tree depth first, handling each group's own columns before recursing
        /// into its child groups. A definition already in the map is skipped, so one that appears
        /// in several groups is resolved only once. Icon column view models add no entry.
        /// </summary>
        private void GetColumnDefinitionDisplayName(List<ColumnDefinitionGroupDto> columnDefinitionGroups)
        {
            foreach (var columnDefinitionGroup in columnDefinitionGroups)
            {
                foreach (var columnDefinition in columnDefinitionGroup.Columns.Select(c => c.Column))
                {
                    if (!_columnDefinitionDisplayNames.ContainsKey(columnDefinition))
                    {
                        var columnViewModels = _ioc.ColumnFactory.CreateColumn(columnDefinition);
                        foreach (var columnViewModel in columnViewModels)
                        {
                            // Skip if this column is an icon column.
                            if (columnViewModel is IIconColumnViewModel)
                                continue;

                            // Add column definition as key and it's actual translated display name as value.
                            _columnDefinitionDisplayNames.Add(columnDefinition, columnViewModel.DisplayName);
                        }
                    }
                }

                GetColumnDefinitionDisplayName(columnDefinitionGroup.ChildGroups);
            }
        }

        /// <summary>
        /// Each item is posted in turn with the same flags and the same map instance. An exception
        /// stops the loop, and the finally block still clears the busy state.
        /// </summary>
        private async Task NextImpl()
        {
            OperationStarted();
            try
            {
                foreach (var item in _input.Items)
                {
                    await _ioc.SelectExportFilesActionPostUow(new SelectExportFilesActionPostUowInput(ActionInformation,
                                                                                                      item,
                                                                                                      ExportNative,
                                                                                                      ExportAttached,
                                                                                                      ExportCurrentView,
                                                                                                      _columnDefinitionDisplayNames,
                                                                                                      _input.Connection, 
                                                                                                      _input.CancellationToken))
                                                                .Run();
                }
            }
            finally
            {
                OperationEnded();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

         protected virtual void Dispose(bool disposing)
         {
            if (disposing)
            {
                _ioc.ApplicationMessenger.Unregister(this);
            }
         }
   }
}
