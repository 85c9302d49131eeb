/*
 * Tells the user service that the side panel was closed. Run resolves the service address through
 * the connection's directory, opens a UserApi client with the connection's identity and the core
 * model's SSL validation flag, and calls SidePanelClosed.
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
    internal class SidePanelClosedUow : ISidePanelClosedUow
    {
        #region Private Members

        private readonly ISidePanelClosedUowAggregateService _ioc;
        private readonly SidePanelClosedUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public SidePanelClosedUow(ISidePanelClosedUowAggregateService ioc, SidePanelClosedUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region ISidePanelClosedUow Implementation

        public async Task Run()
        {
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Unlike the opened notification, no panel identifier is sent; only the token
                // accompanies the call. The client is disposed afterwards.
                await userApi.SidePanelClosed(_input.CancellationToken);
            }
        }

        #endregion ISidePanelClosedUow Implementation
    }
}
