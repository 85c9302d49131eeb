/*
 * Defines the About entry of the application menu and the input it is built from. Running its
 * command starts a background task that hands About.Create, with the aggregate service's settings,
 * to the dispatcher provider, so the command returns before that work runs.
 */
using System;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    interface IAboutViewModel : IAppicationMenuItem
    {

    }

    internal class AboutViewModelInput
    {
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public AboutViewModelInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            // The connection is required and checked here; the token may be default, which never
            // cancels.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class AboutViewModel : AbstractViewModel, IAboutViewModel
    {
        private readonly IAboutViewModelAggregateService _ioc;
        private readonly AboutViewModelInput _input;

        public System.Windows.Input.ICommand Command { get; }

        public AboutViewModel(
            IAboutViewModelAggregateService ioc,
            AboutViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The command ignores its parameter, and _dispatcherProvider comes from the base class
            // since it is not declared here.
            this.Command = new RelayCommand(o => {
                _ = System.Threading.Tasks.Task.Run(() =>
                {
                    _dispatcherProvider.Invoke(() =>
                    {
                        About.Create(_ioc.Settings);
                    });
                });
            });
        }
    }
}
