/*
 * Reports whether the ribbon is pinned. Run looks up the user service address through the
 * connection, opens a UserApi client with the connection's identity and the core model's SSL
 * validation flag, and passes the pinned state to RibbonPinUpdated.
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
    internal class RibbonPinUpdatedUow : IRibbonPinUpdatedUow
    {
        #region Private Members

        private readonly IRibbonPinUpdatedUowAggregateService _ioc;
        private readonly RibbonPinUpdatedUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public RibbonPinUpdatedUow(IRibbonPinUpdatedUowAggregateService ioc, RibbonPinUpdatedUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region IRibbonPinUpdatedUow Implementation

        public async Task Run()
        {
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Both true and false are sent, so the same unit handles pinning and unpinning.
                // The client is disposed once the call completes.
                await userApi.RibbonPinUpdated(_input.IsRibbonPinned, _input.CancellationToken);
            }
        }

        #endregion IRibbonPinUpdatedUow Implementation
    }
}
