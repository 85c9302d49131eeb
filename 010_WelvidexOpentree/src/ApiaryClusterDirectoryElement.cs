/*
 * Resolves backend service addresses by asking a cluster directory over HTTP, and keeps the last
 * answer for each service name. ApiaryClusterDirectoryElement holds one RequestCachePipeline per
 * name, created on the first request under an async writer lock, while later requests need only
 * the reader lock. Each pipeline runs fetches one at a time through a bounded TransformBlock,
 * which feeds a BroadcastBlock that holds the latest success or failure. A read returns a cached
 * success at once; otherwise it starts a fetch and awaits the next result. RefreshCache posts new
 * fetches for every known name without waiting for them.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using System.Threading.Tasks.Dataflow;
using Nito.AsyncEx;
using Polly;
using Polly.Retry;
using Serilog;
using Welvidex.Opentree.WebApi;
using Newtonsoft.Json;

namespace Welvidex.Opentree
{
    /// <summary>
    /// Carries either an address or a captured exception, so failures pass through the dataflow
    /// blocks as values instead of faulting them.
    /// </summary>
    internal class TransformResult<T>
    {
        public T Data { get; set; }
        public ExceptionDispatchInfo Error { get; set; }
    }

    internal class RequestCachePipeline : IDisposable
    {
        /// <summary>
        /// Holds only the most recent result. Readers see it without consuming it, and a newly
        /// linked target is offered it straight away.
        /// </summary>
        readonly BroadcastBlock<TransformResult<Uri>> _broadcastBlock;
        readonly string _wellKnownServiceName;
        readonly TransformBlock<ValueTuple<string, CancellationToken>, TransformResult<Uri>> _transformBlock;
        bool _allowUntrustedSSL;
        HttpClient _httpClient;

        internal RequestCachePipeline(
            string wellKnownServiceName, bool allowUntrustedSSL)
        {
            _wellKnownServiceName = wellKnownServiceName;
            _allowUntrustedSSL = allowUntrustedSSL;
            _httpClient = _allowUntrustedSSL
                ? new HttpClient(new HttpClientHandler()
                {
                    ClientCertificateOptions = ClientCertificateOption.Manual,
                    ServerCertificateCustomValidationCallback = (httpRequestMessage, cert, cetChain, policyErrors) =>
                    {
                        return true;
                    }
                })
                : new HttpClient();

            // With capacity 1 and one degree of parallelism, at most one fetch is queued or
            // running. A Post made meanwhile is declined, so concurrent refreshes share the
            // running fetch. Every exception is caught, so the block never faults.
            _transformBlock =
                new TransformBlock<ValueTuple<string, CancellationToken>, TransformResult<Uri>>(
                    async input =>
                    {
                        try
                        {
                            var serviceAddress =
                                await GetServiceAddress(input.Item1, input.Item2);
                            return new TransformResult<Uri>
                            {
                                Data = serviceAddress
                            };
                        }
                        catch (Exception ex)
                        {
                            return new TransformResult<Uri>
                            {
                                Error = ExceptionDispatchInfo.Capture(ex),
                            };
                        }
                    }, new ExecutionDataflowBlockOptions() { BoundedCapacity = 1, MaxDegreeOfParallelism = 1 });

            // Each recipient gets a shallow copy. The Error reference is shared, which is how
            // ReadOutputAsync recognises the failure it has already seen.
            _broadcastBlock = new BroadcastBlock<TransformResult<Uri>>(tr =>
                tr == null ? null : new TransformResult<Uri>()
                {
                    Data = tr.Data,
                    Error = tr.Error,
                });

            // PropagateCompletion makes the broadcast block complete when the transform block
            // completes.
            _transformBlock.LinkTo(_broadcastBlock,
                new DataflowLinkOptions() { PropagateCompletion = true });
        }

        /// <summary>
        /// The Post result is ignored, so a refresh made while a fetch is running is dropped; the
        /// old value stays readable until a new result arrives.
        /// </summary>
        internal void Refresh(string clusterRootAddress, CancellationToken cancellationToken)
        {
            Log.Verbose($"{this}: Refresh '{clusterRootAddress}'");
            _transformBlock.Post((clusterRootAddress, cancellationToken));
        }

        internal async Task<Uri> ReadOutputAsync(string clusterRootAddress,
            CancellationToken cancellationToken)
        {
            try
            {
                Log.Verbose($"{this}: Requesting '{_wellKnownServiceName}'");
                // TryReceive with no filter reads the current broadcast value; a success is
                // returned without any request.
                if (_broadcastBlock.TryReceive(null, out var transformResult) &&
                    transformResult != null &&
                    transformResult.Error == null)
                {
                    Log.Verbose(
                        $"{this}: Requested '{_wellKnownServiceName}' from directory, returning '{transformResult.Data}' from cache.");
                    return transformResult.Data;
                }

                // Example: the cache holds failure E1. Linking offers E1 at once, and the filter
                // rejects it because its Error equals staleError. The next success, or a new
                // failure E2, is accepted. MaxMessages 1 removes the link after that one message.
                var staleError = transformResult?.Error;
                var receiver = new WriteOnceBlock<TransformResult<Uri>>(null);
                using (_broadcastBlock.LinkTo(receiver, new DataflowLinkOptions() { MaxMessages = 1 },
                    tr => tr == null || staleError == null || tr.Error != staleError))
                {
                    // The Post happens after linking so the result cannot arrive before the
                    // receiver exists. If a fetch is already running, the Post is declined and
                    // that fetch's result is awaited instead.
                    _transformBlock.Post((clusterRootAddress, cancellationToken));
                    // Cancelling stops only this wait; the fetch goes on and its result still
                    // updates the cache. The fetch uses the token of whichever caller posted it.
                    transformResult = await receiver.ReceiveAsync(cancellationToken);
                }

                if (transformResult != null && transformResult.Error == null)
                {
                    Log.Verbose(
                        $"{this}: Requested '{_wellKnownServiceName}' from directory, returning '{transformResult.Data}' from service.");
                    return transformResult.Data;
                }

                Log.Information($"{this}: {(transformResult.Error.SourceException is ServiceNotFoundException ? $"Failed to find service '{_wellKnownServiceName}'" : transformResult.Error.SourceException.ToString())}");

                // Every waiting caller gets the error, and the failed result stays cached until a
                // later fetch replaces it.
                throw transformResult.Error.SourceException;
            }
            catch (Exception ex)
            {
                Log.Debug(ex.ToString());
                throw;
            }
            finally
            {
                Log.Verbose($"{this}: Request '{_wellKnownServiceName}' complete");
            }
        }

        /// <summary>
        /// Any failure, including cancellation, is rethrown as ServiceNotFoundException with the
        /// original as its inner exception; the transform block then captures it as the pipeline's
        /// result.
        /// </summary>
        async Task<Uri> GetServiceAddress(string clusterRootAddress, CancellationToken cancellationToken)
        {
            try
            {
                Log.Verbose($"{this}: Get service address for '{_wellKnownServiceName}'");
                var serviceAddress = await HttpClientPolicy.FailFast().ExecuteAsync(
                    c => GetServiceAddressImpl(clusterRootAddress, c),
                    cancellationToken);
                return serviceAddress;
            }
            catch (Exception ex)
            {
                Log.Verbose($"{this}: Failed to get service address '{_wellKnownServiceName}' from '{clusterRootAddress}'");
                throw new ServiceNotFoundException(
                      $"Failed to get service address {_wellKnownServiceName} {string.Empty}", ex);
            }
            finally
            {
                Log.Verbose(
                    $"{this}: Get service address for '{_wellKnownServiceName}' complete.");
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        async Task<Uri> GetServiceAddressImpl(string clusterRootAddress,
            CancellationToken cancellationToken)
        {
            // Slashes in the service name are replaced so the name adds no extra '/' separators to
            // the request path.
            string wellKnownServiceName = _wellKnownServiceName.Replace("/", "%252F");
            // Example: root "R/" and name "svc" give "R/Cluster/Public/Directory/Service/svc";
            // TrimEnd prevents a doubled slash.
            string requestUri = $"{clusterRootAddress.TrimEnd('/')}/Cluster/Public/Directory/Service/{wellKnownServiceName}";
            Log.Verbose($"{this}: Requesting service address '{requestUri}'");
            
            var response = await _httpClient.GetAsync(requestUri, cancellationToken);

            await response.VerifyResponse();

            var jsonResultAsString = await response.Content.ReadAsStringAsync();
            // The body is read as a JSON array of strings and only the first entry is used; an
            // empty array or an empty first string throws ServiceNotFoundException.
            var values = JsonConvert.DeserializeAnonymousType(jsonResultAsString, new List<string>());
            string address = values.FirstOrDefault();
            if (string.IsNullOrEmpty(address))
            {
                throw new ServiceNotFoundException(
                      $"Failed to get service address {_wellKnownServiceName} {string.Empty}");
            }

            Log.Debug($"{this}: Found address '{address}'");
            return !string.IsNullOrEmpty(address) ? new Uri(address) : null;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _httpClient?.Dispose();
                _httpClient = null;
            }
        }
    }

    /// <inheritdoc />
    /// <summary>
    /// Represents an implementation of the cluster directory for apiary or
    /// any other backend with a similar concept that was implemented with
    /// Microsoft Service Fabric.
    /// </summary>
    public class ApiaryClusterDirectoryElement : IClusterDirectoryElement, IRefreshableClusterDirectory
    {
        /// <summary>
        /// One pipeline per service name, so each name has its own cached result and its own single
        /// in-flight fetch.
        /// </summary>
        readonly IDictionary<string, RequestCachePipeline> _requests =
            new ConcurrentDictionary<string, RequestCachePipeline>();
        readonly AsyncReaderWriterLock _requestCacheLock = new AsyncReaderWriterLock();

        bool _allowUntrustedSSL;

        /// <inheritdoc />
        public string ClusterRootAddress { get; private set; }

        /// <inheritdoc />
        public void SetClusterRootAddress(string clusterRootAddress, bool allowUntrustedSSL)
        {
            Log.Debug($"{this}: Setting cluster uri {clusterRootAddress}");
            ClusterRootAddress = clusterRootAddress;
            _allowUntrustedSSL = allowUntrustedSSL;
        }

        public async Task<Uri> GetServiceAddress(string wellKnownServiceName, CancellationToken cancellationToken = default)
        {
            Log.Verbose($"Getting service address for '{wellKnownServiceName}'");

            // Fast path: an existing pipeline is read under the shared reader lock, so lookups for
            // known names can run together.
            using (await _requestCacheLock.ReaderLockAsync(cancellationToken))
            {
                if (_requests.ContainsKey(wellKnownServiceName))
                {
                    var serviceAddress = await _requests[wellKnownServiceName].ReadOutputAsync(ClusterRootAddress, cancellationToken);
                    return serviceAddress;
                }
            }

            using (await _requestCacheLock.WriterLockAsync(cancellationToken))
            {
                // Checked again under the writer lock because another caller may have created the
                // pipeline between releasing the reader lock and getting the writer lock.
                if (_requests.ContainsKey(wellKnownServiceName))
                {
                    var serviceAddress = await _requests[wellKnownServiceName].ReadOutputAsync(ClusterRootAddress, cancellationToken);
                    return serviceAddress;
                }

                // The pipeline keeps the SSL flag current at creation; a later
                // SetClusterRootAddress changes the root used by existing pipelines but not their
                // flag.
                var newPipeline = new RequestCachePipeline(wellKnownServiceName, _allowUntrustedSSL);
                _requests.Add(wellKnownServiceName, newPipeline);
                var pipelineServiceReference = await newPipeline.ReadOutputAsync(ClusterRootAddress, cancellationToken);
                return pipelineServiceReference;
            }
        }

        /// <inheritdoc />
        public void RefreshCache(CancellationToken cancellationToken)
        {
            // Only posts fetches and does not wait; the token is checked between names and also
            // travels with each posted fetch.
            foreach (var service in _requests)
            {
                cancellationToken.ThrowIfCancellationRequested();
                service.Value.Refresh(ClusterRootAddress, cancellationToken);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes each pipeline's HttpClient and forgets every name, so a later lookup
                // would create new pipelines.
                foreach(var pipeline in _requests)
                {
                    pipeline.Value.Dispose();
                }
                _requests.Clear();
            }
        }
    }
}
