/*
 * Provides the organise ribbon group and its delete command for the selected rows. Whenever the
 * view navigates to a node or the row selection changes, it fetches fresh available-task state
 * from the view manager and then requeries the commands. Delete is allowed only when a delete task
 * is offered and every selected document is checked in. Running delete starts that task on all
 * selected items and announces the new user task for the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class OrganiseRibbonGroupViewModel : AbstractViewModel, IOrganiseRibbonGroupViewModel
    {
        public IRibbonGroupHeaderViewModel Header => new OrganiseRibbonGroupHeaderViewModel();

        private bool _isEnabled = true;
        public bool Enabled 
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public ICommand DeleteCommand { get; }

        private readonly IOrganiseRibbonGroupViewModelAggregateService _ioc;
        private readonly OrganiseRibbonGroupViewModelInput _input;
        
        /// <summary>
        /// Null until a selection message arrives, and reset to null on navigation, which keeps
        /// delete disabled until rows are selected again.
        /// </summary>
        private IList<IRowItemViewModel> _selectedItems;
        private AvailableTaskState _availableTasks;
        
        public OrganiseRibbonGroupViewModel(
            IOrganiseRibbonGroupViewModelAggregateService ioc, OrganiseRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            DeleteCommand = new RelayCommand(async o =>
            {
                OperationStarted();
                try
                {
                    var deleteTask =
                        _availableTasks.SelectedDocumentsTasks.First(i => i.TaskIdentity.TaskIdentifier is DocumentDeleteTaskIdentifier);
                    
                    // Every selected row is passed, not only the document rows. A missing delete
                    // task or a failed start leaves the lambda after OperationEnded.
                    var response = await _ioc.StartUserTaskUow(
                        new StartUserTaskUowInput(
                            deleteTask.TaskIdentity.TaskDefinitionId,
                            _selectedItems.GetTaskItems().ToList(), _input.Connection, _input.CancellationToken))
                        .Run();

                    _ioc.ApplicationMessenger.Send(new StartNewUserTaskMessage(response.UserTask.UserTaskId), _input.ViewId);
                }
                finally
                {
                    OperationEnded();
                }
            }, o => !IsBusy && CanDeleteSelected());
            
            _ioc.ApplicationMessenger.Register(this, _input.ViewId, true, async (NodeNavigatedMessage n) =>
            {
                OperationStarted();
                try
                {
                    Log.Debug($"{this}: Node navigated updating available tasks");
                    // The previous selection belonged to the old node, so it is dropped before the
                    // tasks are refreshed.
                    _selectedItems = null;
                    _availableTasks = await _ioc.ViewManager.GetAvailableTaskManager(_input.ViewId).GetTasks(_input.CancellationToken);
                    CommandManager.InvalidateRequerySuggested();
                }
                finally
                {
                    OperationEnded();
                }
            });
            
            _ioc.ApplicationMessenger.Register(this, _input.ViewId, true, async (RowSelectionChangedMessage n) =>
            {
                OperationStarted();
                try
                {
                    // The selection is stored before the await, so it is already current while the
                    // task state is still being fetched.
                    _selectedItems = n.RowItems.ToList();

                    Log.Debug($"{this}: Row selection changed updating available tasks");
                    
                    _availableTasks = await _ioc.ViewManager.GetAvailableTaskManager(_input.ViewId).GetTasks(_input.CancellationToken);

                    CommandManager.InvalidateRequerySuggested();
                }
                finally
                {
                    OperationEnded();
                }
            });
        }

        private bool CanDeleteSelected()
        {
            // No selection, no task list, or no delete task in that list means delete is
            // unavailable.
            if (_selectedItems == null || _availableTasks.SelectedDocumentsTasks == null ||
                !_availableTasks.SelectedDocumentsTasks.Any(task => task.TaskIdentity.TaskIdentifier is DocumentDeleteTaskIdentifier)) return false;

            // Non-document rows are skipped, so a selection with no document rows passes. Two
            // selected documents with one of them checked out gives false.
            return _selectedItems?.OfType<IDocumentRowItemViewModel>().All(i => i.CheckedStatus == CheckedOutState.CheckedIn) ?? false;
        }
    }
}
