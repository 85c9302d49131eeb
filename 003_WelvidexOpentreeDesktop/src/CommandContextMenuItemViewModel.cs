/*
 * Wraps a caller-supplied action and optional enable condition as a context menu command. The
 * input is checked when it is built: execute, identifier and connection must be non-null and the
 * view id must not be empty. Running the command closes the menu when a close callback was given,
 * then invokes the action. The identifier is passed through unchanged for callers to tell items
 * apart.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    public class CommandContextMenuItemViewModelInput
    {
        public Action Execute { get; }

        /// <summary>
        /// When null, the command is always enabled; otherwise it is re-evaluated each time WPF
        /// queries CanExecute.
        /// </summary>
        public Func<bool>? CanExecute { get; }

        public Action? CloseContextMenu { get; }

        public object Identifier { get; }

        public Guid ViewId { get; }

        public Welvidex.Opentree.IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public CommandContextMenuItemViewModelInput(Action execute, Func<bool>? canExecute, Action? closeContextMenu, object identifier, Guid viewId, Welvidex.Opentree.IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // An empty Guid is rejected; CanExecute and CloseContextMenu are optional and may be
            // null.
            if (viewId == System.Guid.Empty)
            {
                throw new System.ArgumentNullException("viewId");
            }
            Execute = execute ?? throw new System.ArgumentNullException("execute");
            CanExecute = canExecute;
            CloseContextMenu = closeContextMenu;
            Identifier = identifier ?? throw new System.ArgumentNullException("identifier");
            ViewId = viewId;
            Connection = connection ?? throw new System.ArgumentNullException("connection");
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class CommandContextMenuItemViewModel : Welvidex.Opentree.Desktop.Common.AbstractViewModel, ICommandContextMenuItemViewModel, Welvidex.Opentree.Desktop.Common.IViewModel, System.ComponentModel.INotifyPropertyChanged, ICommandContextMenuItem
    {
        private readonly ICommandContextMenuItemViewModelAggregateService _ioc;

        private readonly CommandContextMenuItemViewModelInput _input;

        public object Identifier => _input.Identifier;

        public System.Windows.Input.ICommand Command { get; }

        public CommandContextMenuItemViewModel(ICommandContextMenuItemViewModelAggregateService ioc, CommandContextMenuItemViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException("ioc");
            _input = input ?? throw new System.ArgumentNullException("input");
            // The menu is closed before Execute runs, so the action runs after the menu's close
            // callback has returned.
            Command = new Welvidex.Opentree.Desktop.Common.RelayCommand(delegate (object o)
            {
                Action closeContextMenu = _input.CloseContextMenu;
                if (closeContextMenu != null)
                {
                    closeContextMenu();
                }
                _input.Execute();
            }, (object o) => _input.CanExecute == null || _input.CanExecute());
        }
    }
}
