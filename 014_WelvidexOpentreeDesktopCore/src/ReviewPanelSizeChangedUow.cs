/*
 * Sends a review-panel width change to the user service. Run resolves the service address via the
 * connection's directory, opens a UserApi client with the connection's identity and the core
 * model's SSL validation flag, and calls ReviewPanelSizeChanged with the panel index and desired
 * width.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

using IocType = Autofac.Extras.Bootstrap.IocTypeAttribute;

namespace Welvidex.Opentree.Desktop.Core
{
    [IocType]
    internal class ReviewPanelSizeChangedUow : IReviewPanelSizeChangedUow
    {
        #region Private Members

        private readonly IReviewPanelSizeChangedUowAggregateService _ioc;
        private readonly ReviewPanelSizeChangedUowInput _input;

        #endregion Private Members

        #region Constructor(s)

        public ReviewPanelSizeChangedUow(IReviewPanelSizeChangedUowAggregateService ioc, ReviewPanelSizeChangedUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        #endregion Constructor(s)

        #region IReviewPanelSizeChangedUow Implementation

        public async Task Run()
        {
            // A fresh client is built for each Run and disposed afterwards. The input's token
            // governs both the address lookup and the update.
            using (var userApi = new UserApi(await _input.Connection.Directory().GetServiceAddress(UserApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                await userApi.ReviewPanelSizeChanged(_input.PanelIndex, _input.DesiredWidth, _input.CancellationToken);
            }
        }

        #endregion IReviewPanelSizeChangedUow Implementation
    }
}
