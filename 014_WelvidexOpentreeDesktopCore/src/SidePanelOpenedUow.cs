/*
 * Tells the user service which side panel was opened. Run resolves the service address through the
 * connection's directory, opens a UserApi client with the connection's identity and the core
 * model's SSL validation flag, and sends the panel identifier.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocType]
    internal class SidePanelOpenedUow : ISidePanelOpenedUow
    {
        #region Private Members

        private readonly ISidePanelOpenedUowAggregateService _ioc;
        private readonly SidePanelOpenedUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public SidePanelOpenedUow(ISidePanelOpenedUowAggregateService ioc, SidePanelOpenedUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region ISidePanelOpenedUow Implementation

        public async Task Run()
        {
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The identifier object is passed straight to the client without being inspected
                // here. The client is disposed when the call ends.
                await userApi.SidePanelOpened(_input.SidePanelIdentifier, _input.CancellationToken);
            }
        }

        #endregion ISidePanelOpenedUow Implementation
    }
}
