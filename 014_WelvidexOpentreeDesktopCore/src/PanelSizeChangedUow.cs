/*
 * Reports a panel's new width to the user service. Run looks up the service address through the
 * connection, builds a UserApi client with the connection's identity and the core model's SSL
 * validation flag, then sends the panel index and desired width.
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
    internal class PanelSizeChangedUow : IPanelSizeChangedUow
    {
        #region Private Members

        private readonly IPanelSizeChangedUowAggregateService _ioc;
        private readonly PanelSizeChangedUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public PanelSizeChangedUow(IPanelSizeChangedUowAggregateService ioc, PanelSizeChangedUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region IPanelSizeChangedUow Implementation

        public async Task Run()
        {
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Index and width are forwarded exactly as stored in the input, with no range
                // check on this side. The client is disposed when the call ends.
                await userApi.PanelSizeChanged(_input.PanelIndex, _input.DesiredWidth, _input.CancellationToken);
            }
        }

        #endregion IPanelSizeChangedUow Implementation
    }
}
