/*
 * Fetches the list of NT domains from the server. GetNtDomainsUowInput holds only the cluster
 * connection and a cancellation token. GetNtDomainsUow.Run looks up the NT domain service, not the
 * user-account one, through the connection's directory, then makes one GetNtDomains call with a
 * client that is disposed afterwards.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Identity;
using Welvidex.Opentree.Identity;
using Welvidex.Opentree.WebApi;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class GetNtDomainsUowInput
    {
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        /// <summary>
        /// Only the connection is checked for null; the token may be default.
        /// </summary>
        public GetNtDomainsUowInput(IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            this.Connection = connection ?? throw new ArgumentNullException("connection");
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetNtDomainsUow : IGetNtDomainsUow
    {
        private readonly IGetNtDomainsUowAggregateService _ioc;

        private readonly GetNtDomainsUowInput _input;

        public GetNtDomainsUow(IGetNtDomainsUowAggregateService ioc, GetNtDomainsUowInput input)
        {
            if (ioc == null)
            {
                throw new ArgumentNullException("ioc");
            }

            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            this._ioc = ioc;
            this._input = input;
        }

        /// <summary>
        /// Both awaits take the input's token, so cancelling it can stop either the address lookup
        /// or the request. The response object is returned as the api gives it.
        /// </summary>
        public async Task<GetNtDomainResponse> Run()
        {
            Uri serviceAddress = await this._input.Connection.Directory().GetServiceAddress(NtDomainApi.WellKnownServiceName, this._input.CancellationToken);
            using (NtDomainApi api = new NtDomainApi(serviceAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await api.GetNtDomains(this._input.CancellationToken);
            }
        }
    }
}
