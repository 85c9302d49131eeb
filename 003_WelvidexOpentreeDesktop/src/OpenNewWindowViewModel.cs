/*
 * Defines a menu item view model for opening a new window, together with its input. The
 * constructor stores the aggregate service and the input after checking both for null.
 */
using System;
using System.Threading;
using System.Windows.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Bim.Tools.Managed;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    interface IOpenNewWindowViewModel : IAppicationMenuItem
    {

    }

    internal class OpenNewWindowViewModelInput
    {
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public OpenNewWindowViewModelInput(IClusterModel connection, CancellationToken cancellationToken)
        {
            // The connection must be non-null; a default cancellation token is allowed.
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class OpenNewWindowViewModel : AbstractViewModel, IOpenNewWindowViewModel
    {
        /// <summary>
        /// Both are readonly, so they stay the same for the life of the view model.
        /// </summary>
        private readonly IOpenNewWindowViewModelAggregateService _ioc;
        private readonly OpenNewWindowViewModelInput _input;

        public System.Windows.Input.ICommand Command { get; }

        public OpenNewWindowViewModel(
            IOpenNewWindowViewModelAggregateService ioc,
            OpenNewWindowViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
    }
}
