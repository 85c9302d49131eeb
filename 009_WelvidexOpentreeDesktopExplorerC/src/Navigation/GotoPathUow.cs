/*
 * Navigates a view to a path through the server's view API. It first resolves the view service's
 * base address from the connection's directory under ViewApi.WellKnownServiceName. It then opens a
 * ViewApi client with the connection identity and the core model's SSL setting, and returns the
 * NavigateToByPath reply unchanged. The client is disposed once the reply has been received.
 */
using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
	public class GotoPathUowInput
	{
		public Guid ViewId { get; }
		public string Path { get; }
		public IClusterModel Connection { get; }
		public System.Threading.CancellationToken CancellationToken { get; }

		public GotoPathUowInput(Guid viewId, string path, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
		{
			// An empty view id throws ArgumentOutOfRangeException, and a null or empty path throws
			// ArgumentNullException. This means Run always has a non-empty path to send.
			if (viewId == Guid.Empty) throw new ArgumentOutOfRangeException(nameof(viewId));
			if (string.IsNullOrEmpty(path)) throw new ArgumentNullException(nameof(path));

			this.ViewId = viewId;
			this.Path = path;
			this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
			this.CancellationToken = cancellationToken;
		}
	}

	[IocType]
	class GotoPathUow : IGotoPathUow
	{
		private readonly IGotoPathUowAggregateService _ioc;
		private readonly GotoPathUowInput _input;

		public GotoPathUow(IGotoPathUowAggregateService ioc, GotoPathUowInput input)
		{
			this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
			this._input = input ?? throw new ArgumentNullException(nameof(input));
		}

		public async Task<NavigateToResponse> Run()
		{
			// The same cancellation token is passed to both the address lookup and the navigation
			// request, so cancelling stops either step.
			var baseAddress = await this._input.Connection.Directory().GetServiceAddress(ViewApi.WellKnownServiceName, this._input.CancellationToken);

			using (var viewService = new ViewApi(baseAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
			{
				var request = new NavigateToByPathRequest()
				{
					Path = this._input.Path,
				};

				var navigateReply = await viewService.NavigateToByPath(this._input.ViewId, request, this._input.CancellationToken);
				return navigateReply;
			}
		}
	}
}
