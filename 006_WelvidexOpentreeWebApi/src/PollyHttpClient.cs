using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Polly;
using Polly.Extensions.Http;
using Polly.Http;
using Serilog;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// A http client implementation with integrated Polly
    /// </summary>
    public class PollyHttpClient : HttpClient
    {
        /// <summary>
        /// This property is read on every call, so replacing it affects later requests only. When
        /// it is set, each request runs through ExecuteWrappedAsync together with the per-call
        /// policy. When it is null, only the per-call policy runs.
        /// </summary>
        public AsyncPolicy CircuitBreaker { get; set; }
        /// <summary>
        /// Fixed at construction, because the handler callback is installed only once, in the
        /// constructor.
        /// </summary>
        public bool AllowUntrustedSSL { get; }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PollyHttpClient"/> class.
        /// </summary>
        public PollyHttpClient() : this(null, false) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PollyHttpClient"/> class.
        /// </summary>
        /// <param name="allowUntrustedSSL">If true, all SSL errors are ignored</param>
        public PollyHttpClient(bool allowUntrustedSSL) : this(null, allowUntrustedSSL) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PollyHttpClient"/> class.
        /// </summary>
        /// <param name="circuitBreaker">The circuit breaker instance</param>
        /// <param name="allowUntrustedSSL">If true, all SSL errors are ignored</param>
        public PollyHttpClient(AsyncPolicy circuitBreaker, bool allowUntrustedSSL)
            : this(circuitBreaker, new HttpClientHandler { AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate }, allowUntrustedSSL) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PollyHttpClient"/> class.
        /// </summary>
        /// <param name="circuitBreaker">The circuit breaker instance</param>
        /// <param name="handler">The HTTP handler</param>
        /// <param name="allowUntrustedSSl">If true, all SSL errors are ignored</param>
        public PollyHttpClient(AsyncPolicy circuitBreaker, HttpClientHandler handler, bool allowUntrustedSSl)
            : this(circuitBreaker, handler, allowUntrustedSSl, true) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PollyHttpClient"/> class.
        /// </summary>
        /// <param name="circuitBreaker">The circuit breaker instance</param>
        /// <param name="handler">The HTTP handler</param>
        /// <param name="disposeHandler">If true, the handler will be dispposed when the client gets dispposed</param>
        public PollyHttpClient(AsyncPolicy circuitBreaker, HttpClientHandler handler, bool allowUntustedSsl, bool disposeHandler) : base(handler, disposeHandler)
        {
            // The other constructors all funnel into this one. Passing a null handler makes the
            // base constructor throw before any of the code below runs.
            CircuitBreaker = circuitBreaker;
            AllowUntrustedSSL = allowUntustedSsl;
            // HttpClientHandler settings can only be changed before the handler sends its first
            // request, so they are applied here in the constructor. The changes are made to the
            // handler itself, so any other client sharing a handler passed in with disposeHandler
            // false is affected too.
            if (allowUntustedSsl)
            {
                Log.Information($"{this}: Bypassing ssl validation");
                handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                // The callback returns true for every certificate, so chain, name and expiry
                // errors on the server certificate are all accepted for every request made through
                // this handler.
                handler.ServerCertificateCustomValidationCallback =
                    (httpRequestMessage, cert, cetChain, policyErrors) => true;
            }
            
            // These headers pair with the GZip and Deflate AutomaticDecompression set on the
            // handler by the three-argument constructor. A handler supplied by the caller must
            // decompress on its own, or compressed bodies reach GetResult still encoded.
            DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
            DefaultRequestHeaders.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));
            // JSON is requested with quality 0.9, not 1.0, so other Accept values added with a
            // higher quality are preferred by the server.
            DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json", 0.9));
        }

        /// <summary>
        /// Sets the base path of the HTTP client
        /// </summary>
        /// <param name="basePath">the base path of the HTTP client</param>
        public void SetBasePath(string basePath)
        {
            // Whitespace-only input is rejected as well, and it is reported as
            // ArgumentNullException, not ArgumentException. A value that is not an absolute URI
            // makes the Uri constructor throw instead.
            if (string.IsNullOrWhiteSpace(basePath))
            {
                throw new ArgumentNullException(nameof(basePath));
            }

            // A trailing slash is forced because relative URIs resolve against the last segment of
            // the base. A base ending in /api combined with "items" resolves to /items, while a
            // base ending in /api/ resolves to /api/items.
            BaseAddress = new Uri(basePath.EndsWith("/") ? basePath : basePath + "/");
        }
        
        /// <summary>
        /// Invokes an HTTP DELETE request and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task DeleteAsync(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            // Leading slashes are stripped so the URI stays relative to the full BaseAddress path.
            // A leading slash resolves against the host root, so "/items" against a base ending in
            // /api/ would reach /items. TrimStart removes every leading slash, turning "//a" into
            // "a". Null or empty URIs pass through unchanged.
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // The response is disposed immediately and its body is never read. The call exists
                // only to send the request and let failures propagate.
                using (var response = await DeleteWithResponse(requestUri, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                // await already rethrows the first inner exception of a faulted task. This catch
                // therefore only sees an AggregateException that was itself thrown, and it
                // rethrows the result of Unwrap in its place.
                throw ex.Unwrap();
            }
        }
        
        /// <summary>
        /// Invokes an HTTP DELETE request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TResponseType">The type of the expected result</typeparam>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TResponseType> DeleteAsync<TResponseType>(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (var response = await DeleteWithResponse(requestUri, policy, cancellationToken))
                {
                    // The result is awaited inside the using so the body is read before the
                    // response is disposed. Returning the task directly would dispose the response
                    // while it is still being read.
                    return await response.GetResult<TResponseType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP DELETE request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The operation result</returns>
        public Task<HttpResponseMessage> DeleteWithResponse(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // This method returns the task without awaiting it, so the catch only sees
                // exceptions thrown synchronously while the policy is being started. Faults of the
                // returned task surface when the caller awaits it.
                return CircuitBreaker?.ExecuteWrappedAsync(DeleteAsyncImpl, policy, requestUri, cancellationToken)
                       ?? policy.ExecuteAsync(DeleteAsyncImpl, requestUri, cancellationToken);
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// This is the delegate executed by the policy, possibly several times, once per attempt.
        /// </summary>
        private async Task<HttpResponseMessage> DeleteAsyncImpl(string requestUri, CancellationToken cancellationToken)
        {
            var response = await base.DeleteAsync(requestUri, cancellationToken);
            // The verification runs inside the policy delegate, so any exception it raises is seen
            // by the policy and by the circuit breaker, and may trigger another attempt. The
            // response is returned undisposed, and the caller owns it.
            await response.VerifyResponse();
            return response;
        }
        
        #region Get
        /// <summary>
        /// Invokes an HTTP GET request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TResponseType">The type of the expected result</typeparam>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TResponseType> GetAsync<TResponseType>(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // This call resolves to the policy-aware GetAsync below, not to
                // HttpClient.GetAsync, because of the policy argument.
                using (var response = await GetAsync(requestUri, policy, cancellationToken))
                {
                    return await response.GetResult<TResponseType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP GET request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The operation result</returns>
        public Task<HttpResponseMessage> GetAsync(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            // Only synchronous throws while the policy is starting are caught here. Faults of the
            // returned task reach the caller through its await.
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                return CircuitBreaker?.ExecuteWrappedAsync(GetAsyncImpl, policy, requestUri, cancellationToken)
                       ?? policy.ExecuteAsync(GetAsyncImpl, requestUri, cancellationToken);
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }


        /// <summary>
        /// This is the per-attempt GET. Each attempt issues a new HttpClient request against the
        /// same relative URI.
        /// </summary>
        private async Task<HttpResponseMessage> GetAsyncImpl(string requestUri, CancellationToken cancellationToken)
        {
            var response = await base.GetAsync(requestUri, cancellationToken);
            await response.VerifyResponse();
            return response;
        }
        #endregion

        #region Patch
        /// <summary>
        /// Invokes an HTTP PATCH request and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task PatchAsync(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // The response is disposed without its body being read. Only the success or
                // failure of the call is kept.
                using (await PatchWithResponseAsync(requestUri, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP PATCH request and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <typeparam name="TInputType"></typeparam>
        /// <param name="requestUri"></param>
        /// <param name="param"></param>
        /// <param name="formatter"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task PatchAsync<TInputType>(string requestUri, TInputType param, MediaTypeFormatter formatter, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (param == null) { throw new ArgumentNullException(nameof(param)); }
            if (formatter == null) { throw new ArgumentNullException(nameof(formatter)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // The generic type argument is given explicitly so the call binds to the
                // value-plus-formatter overload and not to the HttpContent one.
                using (await PatchWithResponseAsync<TInputType>(requestUri, param, formatter, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary> 
        /// Invokes an HTTP PATCH request with the given content and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="content"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task PatchAsync(string requestUri, HttpContent content, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (await PatchWithResponseAsync(requestUri, content, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }
        
        
        /// <summary>
        /// Invokes an HTTP PATCH request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TReturnType">The type of the expected result</typeparam>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TReturnType> PatchAsync<TReturnType>(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (var response = await PatchWithResponseAsync(requestUri, policy, cancellationToken))
                {
                    // The result is awaited inside the using so the body is read before the
                    // response is disposed.
                    return await response.GetResult<TReturnType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary> 
        /// Invokes an HTTP PATCH request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TInputType">The type of the content</typeparam>
        /// <typeparam name="TReturnType">The type of the expected result</typeparam>
        /// <param name="requestUri">URI of the resource that should be patched</param>
        /// <param name="param">The content that should be patched</param>
        /// <param name="formatter">Media type formatter which should be used for serializing patched object</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TReturnType> PatchAsync<TInputType, TReturnType>(string requestUri, TInputType param, MediaTypeFormatter formatter, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (param == null) { throw new ArgumentNullException(nameof(param)); }
            if (formatter == null) { throw new ArgumentNullException(nameof(formatter)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (var response = await PatchWithResponseAsync<TInputType>(requestUri, param, formatter, policy, cancellationToken))
                {
                    return await response.GetResult<TReturnType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary> 
        /// Invokes an HTTP PATCH request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TReturnType">The type of the expected result</typeparam>
        /// <param name="requestUri">URI of the resource that should be patched</param>
        /// <param name="content">The content that should be patched</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TReturnType> PatchAsync<TReturnType>(string requestUri, HttpContent content, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (var response = await PatchWithResponseAsync(requestUri, content, policy, cancellationToken))
                {
                    return await response.GetResult<TReturnType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP PATCH request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <typeparam name="TInputType">The type of input</typeparam>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="param">The input content</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The operation result</returns>
        public Task<HttpResponseMessage> PatchWithResponseAsync<TInputType>(string requestUri, TInputType param, MediaTypeFormatter formatter, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (param == null) { throw new ArgumentNullException(nameof(param)); }
            if (formatter == null) { throw new ArgumentNullException(nameof(formatter)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // The tuple carries the value and the formatter rather than ready content, so each
                // attempt serializes the value afresh inside PatchAsyncImpl.
                var input = (requestUri, param, formatter);
                return CircuitBreaker?.ExecuteWrappedAsync(PatchAsyncImpl, policy, input, cancellationToken)
                   ?? policy.ExecuteAsync(PatchAsyncImpl, input, cancellationToken);
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP PATCH request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns></returns>
        public async Task<HttpResponseMessage> PatchWithResponseAsync(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // The await inside the using keeps the empty content alive until all policy
                // attempts are done. Returning the task without awaiting it would dispose the
                // content before it is sent.
                using (var emptyContent = new StringContent(string.Empty))
                {
                    var input = (requestUri, (HttpContent)emptyContent);
                    return await (CircuitBreaker?.ExecuteWrappedAsync(PatchAsyncImpl, policy, input, cancellationToken)
                                  ?? policy.ExecuteAsync(PatchAsyncImpl, input, cancellationToken));
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }
        
        /// <summary>
        /// Invokes an HTTP PATCH request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="content">The input content</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The operation result</returns>
        public Task<HttpResponseMessage> PatchWithResponseAsync(string requestUri, HttpContent content, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                var input = (requestUri, content);
                return CircuitBreaker?.ExecuteWrappedAsync(PatchAsyncImpl, policy, input, cancellationToken)
                       ?? policy.ExecuteAsync(PatchAsyncImpl, input, cancellationToken);
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }
        private async Task<HttpResponseMessage> PatchAsyncImpl((string requestUri, HttpContent Content) input, CancellationToken cancellationToken)
        {
            // The default of (string, HttpContent) is (null, null), so this check fires only when
            // both fields are null. A null URI paired with content passes and is sent to
            // BaseAddress.
            if (input.Equals(default((string, HttpContent)))) { throw new ArgumentNullException(nameof(input)); }
            
            if (input.Content == null) { throw new ArgumentNullException("Content"); }

            // No PatchAsync of this class takes these arguments, so base selects the HttpClient
            // overload with no policy. Each attempt resends the same content instance.
            var response = await base.PatchAsync(input.requestUri, input.Content, cancellationToken);
            await response.VerifyResponse();
            return response;
        }

        private async Task<HttpResponseMessage> PatchAsyncImpl<TInputType>((string requestUri,TInputType Param,MediaTypeFormatter Formatter) input, CancellationToken cancellationToken)
        {
            // The whole-tuple default check only trips when the URI, the value and the formatter
            // are all default. For a value-type TInputType, the value's default is zero rather
            // than null.
            if (input.Equals(default((string,TInputType,MediaTypeFormatter)))) { throw new ArgumentNullException(nameof(input)); }
            
            // For a value-type TInputType this comparison is never true, so only reference-type
            // values can be rejected here.
            if (input.Param == null) { throw new ArgumentNullException("Param"); }
            if (input.Formatter == null) { throw new ArgumentNullException("Formatter"); }

            // A new ObjectContent is created per attempt, so the value is serialized again with
            // the formatter on every retry.
            var content = new ObjectContent<TInputType>(input.Param, input.Formatter);
            var response = await base.PatchAsync(input.requestUri, content, cancellationToken);
            await response.VerifyResponse();
            return response;
        }
        #endregion

        #region Post

        /// <summary>
        /// Invokes an HTTP POST request and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task PostAsync(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // This sends an empty-bodied POST through PostWithResponseAsync and discards the
                // response right away.
                using (await PostWithResponseAsync(requestUri, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP POST request and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <typeparam name="TInputType"></typeparam>
        /// <param name="requestUri"></param>
        /// <param name="param"></param>
        /// <param name="formatter"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task PostAsync<TInputType>(string requestUri, TInputType param, MediaTypeFormatter formatter, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (param == null) { throw new ArgumentNullException(nameof(param)); }
            if (formatter == null) { throw new ArgumentNullException(nameof(formatter)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (await PostWithResponseAsync(requestUri, param, formatter, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary> 
        /// Invokes an HTTP POST request and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="content"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task PostAsync(string requestUri, HttpContent content, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (await PostWithResponseAsync(requestUri, content, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }
        
        
        /// <summary>
        /// Invokes an HTTP POST request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TReturnType">The type of the expected result</typeparam>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TReturnType> PostAsync<TReturnType>(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // The empty-body variant is used here. The body is read inside the using before
                // the response is disposed.
                using (var response = await PostWithResponseAsync(requestUri, policy, cancellationToken))
                {
                    return await response.GetResult<TReturnType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary> 
        /// Invokes an HTTP POST request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TInputType">The type of the content</typeparam>
        /// <typeparam name="TReturnType">The type of the expected result</typeparam>
        /// <param name="requestUri">URI of the resource that should be posted</param>
        /// <param name="param">The content that should be posted</param>
        /// <param name="formatter">Media type formatter which should be used for serializing posted object</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TReturnType> PostAsync<TInputType, TReturnType>(string requestUri, TInputType param, MediaTypeFormatter formatter, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (param == null) { throw new ArgumentNullException(nameof(param)); }
            if (formatter == null) { throw new ArgumentNullException(nameof(formatter)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (var response = await PostWithResponseAsync(requestUri, param, formatter, policy, cancellationToken))
                {
                    return await response.GetResult<TReturnType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary> 
        /// Invokes an HTTP POST request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TReturnType">The type of the expected result</typeparam>
        /// <param name="requestUri">URI of the resource that should be posted</param>
        /// <param name="content">The content that should be posted</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TReturnType> PostAsync<TReturnType>(string requestUri, HttpContent content, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (var response = await PostWithResponseAsync(requestUri, content, policy, cancellationToken))
                {
                    return await response.GetResult<TReturnType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP POST request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <typeparam name="TInputType">The type of input</typeparam>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="param">The input content</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The operation result</returns>
        public Task<HttpResponseMessage> PostWithResponseAsync<TInputType>(string requestUri, TInputType param, MediaTypeFormatter formatter, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (param == null) { throw new ArgumentNullException(nameof(param)); }
            if (formatter == null) { throw new ArgumentNullException(nameof(formatter)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                var input = (requestUri, param, formatter);
                // The circuit-breaker path names the generic delegate explicitly, while the
                // fallback lets the compiler pick the PostAsyncImpl overload from the tuple type.
                return CircuitBreaker?.ExecuteWrappedAsync(PostAsyncImpl<TInputType>, policy, input, cancellationToken)
                   ?? policy.ExecuteAsync(PostAsyncImpl, input, cancellationToken);
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP POST request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns></returns>
        public async Task<HttpResponseMessage> PostWithResponseAsync(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // The empty body exists only for the duration of this call. The await inside the
                // using is needed because returning the task directly would dispose the content
                // before the policy sends it.
                using (var emptyContent = new StringContent(string.Empty))
                {
                    var input = (requestUri, (HttpContent)emptyContent);
                    return await (CircuitBreaker?.ExecuteWrappedAsync(PostAsyncImpl, policy, input, cancellationToken)
                                  ?? policy.ExecuteAsync(PostAsyncImpl, input, cancellationToken));
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }
        
        /// <summary>
        /// Invokes an HTTP POST request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="content">The input content</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The operation result</returns>
        public Task<HttpResponseMessage> PostWithResponseAsync(string requestUri, HttpContent content, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                var input = (requestUri, content);
                return CircuitBreaker?.ExecuteWrappedAsync(PostAsyncImpl, policy, input, cancellationToken)
                       ?? policy.ExecuteAsync(PostAsyncImpl, input, cancellationToken);
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }
        
        /// <summary>
        /// This is the per-attempt POST. The same HttpContent instance is sent on every attempt.
        /// </summary>
        private async Task<HttpResponseMessage> PostAsyncImpl((string requestUri, HttpContent Content) input, CancellationToken cancellationToken)
        {
            if (input.Equals(default((string, HttpContent)))) { throw new ArgumentNullException(nameof(input)); }
            
            // This check only fires when the URI is non-null, since (null, null) is already
            // rejected by the check above.
            if (input.Content == null) { throw new ArgumentNullException("Content"); }

            var response = await base.PostAsync(input.requestUri, input.Content, cancellationToken);
            await response.VerifyResponse();
            return response;
        }

        /// <summary>
        /// The same content instance is not reused here. The value is handed to a formatter-based
        /// overload on each attempt.
        /// </summary>
        private async Task<HttpResponseMessage> PostAsyncImpl<TInputType>((string requestUri,TInputType Param,MediaTypeFormatter Formatter) input, CancellationToken cancellationToken)
        {
            if (input.Equals(default((string,TInputType,MediaTypeFormatter)))) { throw new ArgumentNullException(nameof(input)); }
            
            if (input.Param == null) { throw new ArgumentNullException("Param"); }
            if (input.Formatter == null) { throw new ArgumentNullException("Formatter"); }

            // No PostAsync of this class matches these four arguments, so this resolves to the
            // formatter-based extension from System.Net.Http.Formatting. That extension serializes
            // the value into new content for each attempt.
            var response = await this.PostAsync(input.requestUri, input.Param, input.Formatter, cancellationToken);
            await response.VerifyResponse();
            return response;
        }
        #endregion

        #region Put

        /// <summary>
        /// Invokes an HTTP PUT request and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task PutAsync(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // This sends an empty-bodied PUT through PutWithResponseAsync and discards the
                // response right away.
                using (await PutWithResponseAsync(requestUri, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP PUT request and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <typeparam name="TInputType"></typeparam>
        /// <param name="requestUri"></param>
        /// <param name="param"></param>
        /// <param name="formatter"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task PutAsync<TInputType>(string requestUri, TInputType param, MediaTypeFormatter formatter, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (param == null) { throw new ArgumentNullException(nameof(param)); }
            if (formatter == null) { throw new ArgumentNullException(nameof(formatter)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (await PutWithResponseAsync(requestUri, param, formatter, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary> 
        /// Invokes an HTTP PUT request and leaves unwrapped any exception potentially thrown by Polly
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="content"></param>
        /// <param name="policy"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public async Task PutAsync(string requestUri, HttpContent content, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (await PutWithResponseAsync(requestUri, content, policy, cancellationToken)){}
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }
        
        
        /// <summary>
        /// Invokes an HTTP PUT request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TReturnType">The type of the expected result</typeparam>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TReturnType> PutAsync<TReturnType>(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // The body is read inside the using so the response stays alive until GetResult
                // completes.
                using (var response = await PutWithResponseAsync(requestUri, policy, cancellationToken))
                {
                    return await response.GetResult<TReturnType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary> 
        /// Invokes an HTTP PUT request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TInputType">The type of the content</typeparam>
        /// <typeparam name="TReturnType">The type of the expected result</typeparam>
        /// <param name="requestUri">URI of the resource that should be put</param>
        /// <param name="param">The content that should be put</param>
        /// <param name="formatter">Media type formatter which should be used for serializing put object</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TReturnType> PutAsync<TInputType, TReturnType>(string requestUri, TInputType param, MediaTypeFormatter formatter, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (param == null) { throw new ArgumentNullException(nameof(param)); }
            if (formatter == null) { throw new ArgumentNullException(nameof(formatter)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (var response = await PutWithResponseAsync(requestUri, param, formatter, policy, cancellationToken))
                {
                    return await response.GetResult<TReturnType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary> 
        /// Invokes an HTTP PUT request and if the response code represents a failure, an HttpRequestException with the response status code will be thrown
        /// </summary>
        /// <typeparam name="TReturnType">The type of the expected result</typeparam>
        /// <param name="requestUri">URI of the resource that should be put</param>
        /// <param name="content">The content that should be put</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The result</returns>
        public async Task<TReturnType> PutAsync<TReturnType>(string requestUri, HttpContent content, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                using (var response = await PutWithResponseAsync(requestUri, content, policy, cancellationToken))
                {
                    return await response.GetResult<TReturnType>(cancellationToken);
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP PUT request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns></returns>
        public async Task<HttpResponseMessage> PutWithResponseAsync(string requestUri, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // The empty content must outlive every attempt, so the call is awaited inside the
                // using rather than returned as a task.
                using (var emptyContent = new StringContent(string.Empty))
                {
                    var input = (requestUri, (HttpContent)emptyContent);
                    return await (CircuitBreaker?.ExecuteWrappedAsync(PutAsyncImpl, policy, input, cancellationToken)
                                  ?? policy.ExecuteAsync(PutAsyncImpl, input, cancellationToken));
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }
        
        /// <summary>
        /// Invokes an HTTP PUT request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <typeparam name="TInputType">The type of input</typeparam>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="content">The input content</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The operation result</returns>
        public Task<HttpResponseMessage> PutWithResponseAsync<TInputType>(string requestUri, TInputType content, MediaTypeFormatter formatter, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (formatter == null) { throw new ArgumentNullException(nameof(formatter)); }
            // The value is not checked here, so a null content reaches PutAsyncImpl. There it is
            // rejected inside the policy delegate as "Param", where the policy observes the
            // exception.
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }
            
            try
            {
                // The tuple field is named content here, but it lands in the Param slot of
                // PutAsyncImpl.
                var input = (requestUri, content, formatter);
                return CircuitBreaker?.ExecuteWrappedAsync(PutAsyncImpl<TInputType>, policy, input, cancellationToken)
                       ?? policy.ExecuteAsync(PutAsyncImpl, input, cancellationToken);
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// Invokes an HTTP PUT request and if the response code represents a failure, an HttpRequestException will be thrown
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="content">The input content</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The operation result</returns>
        public Task<HttpResponseMessage> PutWithResponseAsync(string requestUri, HttpContent content, AsyncPolicy policy, CancellationToken cancellationToken)
        {
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            // This overload checks the policy before the content, so when both are null the
            // exception names the policy.
            if (content == null) { throw new ArgumentNullException(nameof(content)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                var input = (requestUri, content);
                return CircuitBreaker?.ExecuteWrappedAsync(PutAsyncImpl, policy, input, cancellationToken)
                       ?? policy.ExecuteAsync(PutAsyncImpl, input, cancellationToken);
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }

        /// <summary>
        /// This is the per-attempt PUT for ready-made content. The same content instance goes out
        /// on every attempt.
        /// </summary>
        private async Task<HttpResponseMessage> PutAsyncImpl((string requestUri, HttpContent Content) input, CancellationToken cancellationToken)
        {
            if (input.Equals(default((string, HttpContent)))) { throw new ArgumentNullException(nameof(input)); }
            
            if (input.Content == null) { throw new ArgumentNullException("Content"); }

            // Without a policy argument this resolves to HttpClient.PutAsync rather than to the
            // policy-aware overloads of this class.
            var response = await PutAsync(input.requestUri, input.Content, cancellationToken);
            await response.VerifyResponse();
            return response;
        }

        /// <summary>
        /// This is the per-attempt PUT for a typed value. The value is serialized again by the
        /// formatter on each attempt.
        /// </summary>
        private async Task<HttpResponseMessage> PutAsyncImpl<TInputType>((string requestUri,TInputType Param,MediaTypeFormatter Formatter) input, CancellationToken cancellationToken)
        {
            if (input.Equals(default((string,TInputType,MediaTypeFormatter)))) { throw new ArgumentNullException(nameof(input)); }
            
            if (input.Param == null) { throw new ArgumentNullException("Param"); }
            if (input.Formatter == null) { throw new ArgumentNullException("Formatter"); }

            // This resolves to the formatter-based extension from System.Net.Http.Formatting,
            // because no PutAsync of this class takes a formatter without a policy.
            var response = await this.PutAsync(input.requestUri, input.Param, input.Formatter, cancellationToken);
            await response.VerifyResponse();
            return response;
        }
        #endregion

        #region Send
        /// <summary>
        /// Sends an HTTP request with the specified HTTP method and without content and if the response code represents a failure,
        /// returns the HTTP response message (should explicitely check the status code)
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="httpMethod">The HTTP method which describes what should be performed with the resource</param>
        /// <param name="httpCompletionOption">This completion option parameter determines when the SendAsync should be considered complete</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The HTTP response</returns>
        public Task<HttpResponseMessage> SendAsync(string requestUri, AsyncPolicy policy, HttpMethod httpMethod, HttpCompletionOption httpCompletionOption, CancellationToken cancellationToken)
        {
            // This passes null content explicitly, so the request is sent without a body.
            return SendAsync(requestUri, policy, httpMethod, null, httpCompletionOption, cancellationToken);
        }
        /// <summary>
        /// Sends an HTTP request with the specified HTTP method and without content and if the response code represents a failure,
        /// returns the HTTP response message (should explicitely check the status code)
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="httpMethod">The HTTP method which describes what should be performed with the resource</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The HTTP response</returns>
        public Task<HttpResponseMessage> SendAsync(string requestUri, AsyncPolicy policy, HttpMethod httpMethod, CancellationToken cancellationToken)
        {
            // This overload and the content overload default to ResponseHeadersRead, so the
            // returned response may still be streaming its body. The caller must dispose it to
            // release the connection.
            return SendAsync(requestUri, policy, httpMethod, null, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
        }
        /// <summary>
        /// Sends an HTTP request with the specified HTTP method and with content and if the response code represents a failure,
        /// returns the HTTP response message (should explicitely check the status code)
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="httpMethod">The HTTP method which describes what should be performed with the resource</param>
        /// <param name="content">The request HTTP content</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The HTTP response</returns>
        public Task<HttpResponseMessage> SendAsync(string requestUri, AsyncPolicy policy, HttpMethod httpMethod, HttpContent content, CancellationToken cancellationToken)
        {
            return SendAsync(requestUri, policy, httpMethod, content, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
        }
        /// <summary>
        /// Sends an HTTP request with the specified HTTP method and with content and if the response code represents a failure,
        /// returns the HTTP response message (should explicitely check the status code)
        /// </summary>
        /// <param name="requestUri">The uri of the resource</param>
        /// <param name="policy">The policy defining how the request should be processed</param>
        /// <param name="httpMethod">The HTTP method which describes what should be performed with the resource</param>
        /// <param name="content">The request HTTP content</param>
        /// <param name="httpCompletionOption">This completion option parameter determines when the SendAsync should be considered complete</param>
        /// <param name="cancellationToken">Token for cancelling the request</param>
        /// <returns>The HTTP response</returns>
        public async Task<HttpResponseMessage> SendAsync(string requestUri, AsyncPolicy policy, HttpMethod httpMethod, HttpContent content, HttpCompletionOption httpCompletionOption, CancellationToken cancellationToken)
        {
            // Passing a null policy throws before any request is built, so nothing is sent and
            // nothing is disposed.
            if (policy == null) { throw new ArgumentNullException(nameof(policy)); }
            if (!string.IsNullOrEmpty(requestUri)) { requestUri = requestUri.TrimStart('/'); }

            try
            {
                // Disposing the request also disposes the Content assigned to it. Content handed
                // to this method is therefore disposed once the call completes, whether it
                // succeeded or failed, and cannot be reused by the caller. The await inside the
                // using keeps the request alive until every policy attempt has finished.
                using (var request = new HttpRequestMessage(httpMethod, requestUri))
                {
                    // With null content the request is sent without a body, and the method comes
                    // from the caller unchanged.
                    if (content != null)
                    {
                        request.Content = content;
                    }
                    
                    // The tuple is built once and passed to every attempt, so all retries see the
                    // same request and completion option. When CircuitBreaker is null, only the
                    // per-call policy runs.
                    return await (CircuitBreaker?.ExecuteWrappedAsync(SendAsyncImpl, policy, (request, httpCompletionOption), cancellationToken)
                                  ?? policy.ExecuteAsync(SendAsyncImpl, (request, httpCompletionOption), cancellationToken));
                }
            }
            catch (AggregateException ex)
            {
                throw ex.Unwrap();
            }
        }
        /// <summary>
        /// This is the per-attempt send. It takes the outer request only as a template, because a
        /// request message can be sent just once.
        /// </summary>
        private async Task<HttpResponseMessage> SendAsyncImpl((HttpRequestMessage requestMessage, HttpCompletionOption httpCompletionOption) input, CancellationToken cancellationToken)
        {
            // This check fires only when every field equals its default. With
            // HttpCompletionOption.ResponseContentRead as the zero value, (null,
            // ResponseContentRead) is rejected. (null, ResponseHeadersRead) passes and fails later
            // on the Method access.
            if (input.Equals(default((HttpRequestMessage, HttpCompletionOption)))) { throw new ArgumentNullException(nameof(input)); }

            // A fresh HttpRequestMessage is built on every attempt because HttpClient refuses to
            // send the same request message twice. If the policy retries, reusing
            // input.requestMessage would fail on the second send. Only the method, the URI and the
            // content are carried over. Headers set on the outer request are not copied, while
            // DefaultRequestHeaders still apply. All attempts share one Content instance.
            var request = new HttpRequestMessage(input.requestMessage.Method, input.requestMessage.RequestUri) { Content = input.requestMessage.Content };
            var response = await base.SendAsync(request, input.httpCompletionOption, cancellationToken);
            // Any exception from the verification is raised inside the delegate, so it counts
            // toward retries and the circuit breaker, even though this region's summaries describe
            // returning the response.
            await response.VerifyResponse();
            return response;
        }
        #endregion
    }
}
