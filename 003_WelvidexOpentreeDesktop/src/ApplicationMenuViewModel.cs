/*
 * Builds the application menu: the constructor creates the right pane and the About and Exit menu
 * items from the same connection and cancellation token. Initialise hands the view id to the right
 * pane, and SetFocus then asks that pane to load its content, so Initialise is expected first for
 * the pane to have the id.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public class ApplicationMenuViewModelInput
    {
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public ApplicationMenuViewModelInput(
            IClusterModel connection, 
            CancellationToken cancellationToken)
        {
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class ApplicationMenuViewModel : AbstractViewModel, IApplicationMenuViewModel
    {
        private readonly IApplicationMenuViewModelAggregateService _ioc;
        private readonly ApplicationMenuViewModelInput _input;

        private IRightPaneItem _rightPaneContent;


        /// <summary>
        /// The setter raises a change notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public IRightPaneItem RightPaneContent
        {
            get => _rightPaneContent;
            set
            {
                _rightPaneContent = value;
                OnPropertyChanged(nameof(RightPaneContent));
            }
        }

        /// <summary>
        /// The constructor adds About and then Exit, which sets their order in the menu.
        /// </summary>
        public ObservableCollection<IAppicationMenuItem> MenuItems { get; } = new ObservableCollection<IAppicationMenuItem>();

        public ApplicationMenuViewModel(
            IApplicationMenuViewModelAggregateService ioc,
            ApplicationMenuViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            _rightPaneContent = _ioc.CreateRightPaneViewModel(new RightPaneViewModelInput(_input.Connection, _input.CancellationToken));

            MenuItems.Add(_ioc.CreateAboutViewModel( new AboutViewModelInput(_input.Connection, _input.CancellationToken)));
            MenuItems.Add(_ioc.CreateExitApplicationViewModel(new ExitApplicationViewModelInput(_input.Connection, _input.CancellationToken)));
        }

        public Task Initialise(Guid viewId)
        {
            // The empty Guid is rejected, so the right pane never receives a default view id from
            // here.
            if (viewId == default)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
                
            // The id is passed on only when the pane is the concrete RightPaneViewModel; other
            // IRightPaneItem implementations are left untouched.
            if (this.RightPaneContent is RightPaneViewModel rightPane)
            {
                rightPane.Initialise(viewId);
            }

            return Task.CompletedTask;
        }

        public async Task SetFocus()
        {
            // A null pane leaves nothing to await, so the completed task is used instead.
            await (this.RightPaneContent?.Add() ?? Task.CompletedTask);
        }
    }
}
