/*
 * Builds a context menu item that continues one or more active tasks. The input carries the
 * selected tasks with their child tasks, an optional menu-closing callback, the target view id and
 * a connection. Running the command first closes the menu. It then sends one
 * ContinueActiveTaskMessage per selected task through the application messenger, addressed to that
 * view id. The view model exposes the identifier of the first selected task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Input bundle passed in when the view model is created; each entry of SelectedTasks pairs a
    /// user task with the child tasks that are sent along with it when it is continued.
    /// </summary>
    public class ActiveTaskContextMenuItemViewModelInput
    {
        public List<(UserTaskDto, List<ChildTaskDto>)> SelectedTasks { get; }

        public Action? CloseContextMenu { get; }

        public Guid ViewId { get; }

        public Welvidex.Opentree.IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public ActiveTaskContextMenuItemViewModelInput(List<(UserTaskDto, List<ChildTaskDto>)> selectedTasks, Action? closeContextMenu, Guid viewId, Welvidex.Opentree.IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty Guid is rejected, and a null connection is rejected below; SelectedTasks
            // and CloseContextMenu are not checked, and CloseContextMenu may be null.
            if (viewId == System.Guid.Empty)
            {
                throw new System.ArgumentNullException("viewId");
            }
            SelectedTasks = selectedTasks;
            CloseContextMenu = closeContextMenu;
            ViewId = viewId;
            Connection = connection ?? throw new System.ArgumentNullException("connection");
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class ActiveTaskContextMenuItemViewModel : Welvidex.Opentree.Desktop.Common.AbstractViewModel, IActiveTaskContextMenuItemViewModel, Welvidex.Opentree.Desktop.Common.IViewModel, System.ComponentModel.INotifyPropertyChanged, ICommandContextMenuItem
    {
        private readonly IActiveTaskContextMenuItemViewModelAggregateService _ioc;

        private readonly ActiveTaskContextMenuItemViewModelInput _input;

        public ITaskIdentifier TaskIdentifier { get; }

        public System.Windows.Input.ICommand Command { get; }

        public ActiveTaskContextMenuItemViewModel(IActiveTaskContextMenuItemViewModelAggregateService ioc, ActiveTaskContextMenuItemViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException("ioc");
            _input = input ?? throw new System.ArgumentNullException("input");
            // The identifier comes from the first tuple only, so SelectedTasks must hold at least
            // one entry when the view model is built; First throws on an empty list.
            TaskIdentifier = _input.SelectedTasks.First<(UserTaskDto, List<ChildTaskDto>)>().Item1.TaskIdentity.TaskIdentifier;
            // The menu is closed before any message is sent; each selected task then gets its own
            // message in list order, with its own child list. The command is disabled while IsBusy
            // is true.
            Command = new Welvidex.Opentree.Desktop.Common.RelayCommand(delegate (object o)
            {
                Action closeContextMenu = _input.CloseContextMenu;
                if (closeContextMenu != null)
                {
                    closeContextMenu();
                }
                foreach (ValueTuple<UserTaskDto, List<ChildTaskDto>> item in _input.SelectedTasks)
                {
                    _ioc.ApplicationMessenger.Send<ContinueActiveTaskMessage>(new ContinueActiveTaskMessage(item.Item1, item.Item2), _input.ViewId);
                }
            }, (object o) => !this.IsBusy);
        }
    }
}
