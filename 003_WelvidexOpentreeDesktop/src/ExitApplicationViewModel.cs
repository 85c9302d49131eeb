/*
 * Defines the Exit entry of the application menu and its input. Its command does not close
 * anything itself: it only sends an ExitApplicationMessage through the aggregate service's
 * messenger, leaving the exit to whatever receives that message.
 */
using System;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    interface IExitApplicationViewModel : IAppicationMenuItem
    {

    }

    internal class ExitApplicationViewModelInput
    {
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public ExitApplicationViewModelInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            // The connection is required; a default token is accepted.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class ExitApplicationViewModel : AbstractViewModel, IExitApplicationViewModel
    {
        /// <summary>
        /// The aggregate service supplies the messenger used by the command.
        /// </summary>
        private readonly IExitApplicationViewModelAggregateService _ioc;
        private readonly ExitApplicationViewModelInput _input;

        public System.Windows.Input.ICommand Command { get; }

        public ExitApplicationViewModel(
            IExitApplicationViewModelAggregateService ioc,
            ExitApplicationViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The command parameter is ignored, so every invocation sends a new message.
            this.Command = new RelayCommand(o => {
                _ioc.ApplicationMessenger.Send(new ExitApplicationMessage());
            });
        }
    }
}
