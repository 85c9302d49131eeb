/*
 * Keeps the current cluster connection and answers service discovery questions for it. The static
 * ServiceExists sends an HTTP GET to the cluster's public directory for one well-known service
 * name, and it reports true only when the returned JSON list is non-empty. The instance overload
 * runs the same check against the stored connection's root address. GetServiceAddress puts a
 * one-hour, name-keyed cache in front of the connection's directory lookup. Disconnect disposes
 * the connection and clears it.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.WebApi;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Security;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Serilog;

namespace Welvidex.Opentree.Desktop.Core.Service
{
    /// <summary>
    /// Wrapper class for Network Domain to mimic COM interop
    /// </summary>
    [IocType(Autofac.Extras.Bootstrap.InstanceScope.InstancePerLifetimeScope)]
    public class NetworkDomain : INetworkDomain
    {

        private readonly INetworkDomainAggregateService _ioc;
        /// <summary>
        /// Discovery cache entries are matched by well-known name through DiscoveryCacheItem's
        /// Equals and GetHashCode. They are added by GetServiceAddress and removed lazily by
        /// LookupItem once they are older than an hour.
        /// </summary>
        private readonly IList<DiscoveryCacheItem> _cacheItems = new List<DiscoveryCacheItem>();

        /// <summary>
        /// The Network Domain Connection
        /// </summary>
        public IClusterModel Connection { get; set; }

        internal NetworkDomain(INetworkDomainAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
        }

        /// <summary>
        /// Checks if well-known service exists
        /// </summary>
        /// <param name="wellKnownServiceName"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [System.Diagnostics.DebuggerNonUserCode]
        public async System.Threading.Tasks.Task<bool> ServiceExists(string wellKnownServiceName, System.Threading.CancellationToken cancellationToken)
        {
            // Connection must be set first, as ConnectToServiceCommand does. When Connection is
            // null, for example after Disconnect, the returned task faults with
            // NullReferenceException.
            return await ServiceExists(Connection.Directory().ClusterRootAddress, wellKnownServiceName, _ioc.CoreModel.Service().DisableSSLValidation, cancellationToken);
        }

        /// <summary>
        /// Checks is the well-known services exists
        /// </summary>
        /// <param name="basePath"></param>
        /// <param name="wellKnownServiceName"></param>
        /// <param name="allowUntrustedSSL"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [System.Diagnostics.DebuggerNonUserCode]
        public static async System.Threading.Tasks.Task<bool> ServiceExists(string basePath, string wellKnownServiceName, bool allowUntrustedSSL, System.Threading.CancellationToken cancellationToken)
        {
            // A null, empty or whitespace base path returns false without any network call.
            if (string.IsNullOrWhiteSpace(basePath))
            {
                return false;
            }

            try
            {
                // When allowUntrustedSSL is true, the handler's callback accepts every server
                // certificate. Otherwise the default HttpClient validation applies.
                using (HttpClient httpClient = !allowUntrustedSSL ? new HttpClient() : new HttpClient(new HttpClientHandler { ClientCertificateOptions = ClientCertificateOption.Manual, ServerCertificateCustomValidationCallback = (httpRequestMessage, cert, cetChain, policyErrors) =>
                {
                    return true;
                } }))
                {
                    Log.Verbose($"NetworkDomain: Check if service '{wellKnownServiceName}' exists");

                    // Each slash becomes %252F, the percent-encoding of %2F. For example,
                    // /Application/Secured becomes %252FApplication%252FSecured, so the name stays
                    // within the final path segment.
                    var wellKnowService = wellKnownServiceName.Replace("/", "%252F");
                    var requestStr = $"{basePath.TrimEnd('/')}/Cluster/Public/Directory/Service/{wellKnowService}";
                    Log.Verbose($"NetworkDomain: {requestStr}");
                    using (var response = await httpClient.GetAsync(requestStr, cancellationToken))
                    {
                        // VerifyResponse runs before the body is read. If it throws, the catch
                        // below turns that into false.
                        await response.VerifyResponse();
                        var services = JsonConvert.DeserializeAnonymousType(await response.Content.ReadAsStringAsync(), new List<string>());
                        Log.Verbose($"NetworkDomain: '{wellKnownServiceName}' '{(services.Any() ? "exists" : "doesn't exist")}'");
                        // An empty JSON array means the service is not registered. One or more
                        // entries means it exists.
                        return services.Any();
                    }
                }
            }
            catch (Exception)
            {
                // Every failure gives false, including network errors, bad JSON, a null services
                // list and cancellation. Callers cannot tell these cases apart from a missing
                // service.
                return false;
            }
        }

        /// <summary>
        /// Gets service endpoint location
        /// </summary>
        /// <param name="wellKnownServiceName"></param>
        /// <param name="ct"></param>
        [ComVisible(false)]
        public async System.Threading.Tasks.Task<Uri> GetServiceAddress(string wellKnownServiceName, System.Threading.CancellationToken ct)
        {
            // A cached address is returned without a directory call if it was added within the
            // last hour.
            var cachedItem = LookupItem(wellKnownServiceName);
            if (cachedItem != null)
            {
                return cachedItem.Uri;
            }

            // A miss or an expired entry falls through to the connection's directory. Its result
            // is then cached with the current time, even when it is null.
            var uri = await Connection.Directory().GetServiceAddress(wellKnownServiceName, ct);

            AddItem(wellKnownServiceName, uri);
            return uri;
        }

        private DiscoveryCacheItem LookupItem(string wellKnownServiceName)
        {
            var item = new DiscoveryCacheItem(wellKnownServiceName);

            // IndexOf compares the name-only probe against stored entries through
            // DiscoveryCacheItem equality, and -1 means the name is not cached.
            var foundIndex = _cacheItems.IndexOf(item);

            if (foundIndex == -1)
            {
                return null;
            }

            item = _cacheItems[foundIndex];

            // An entry added at 10:00 is still served at 10:59. From just after 11:00 it is
            // removed and treated as a miss, so it is fetched again.
            if (DateTime.Now.Subtract(item.AddedTime) > TimeSpan.FromHours(1))
            {
                // Items added earlier than 1 hour are removed
                _cacheItems.Remove(item);
                return null;
            }

            return item;
        }

        private void AddItem(string wellKnownServiceName, Uri uri)
        {
            _cacheItems.Add(new DiscoveryCacheItem(wellKnownServiceName, uri));
        }

        public void Disconnect()
        {
            // Cached discovery entries survive Disconnect and may still be returned after a later
            // connection until they expire.
            Connection?.Dispose();
            Connection = null;
        }
    }

    /// <summary>
    /// Thrown by ConnectToServiceCommand when any of the three required services is not found. The
    /// parameterless constructor uses an empty message.
    /// </summary>
    [Serializable]
    public class CannotConnectException : Exception
    {
        public CannotConnectException() : base(string.Empty)
        {
        }

        public CannotConnectException(string message) : base(message)
        {
        }

        public CannotConnectException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// This constructor rebuilds the exception from serialized data and refuses a null
        /// SerializationInfo.
        /// </summary>
        protected CannotConnectException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }
        }

        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            base.GetObjectData(info, context);
        }
    }
}
