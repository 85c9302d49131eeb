/*
 * Base class for API clients that hold a PollyHttpClient. The constructors set the client's base
 * path and, if one is given, a bearer token; subclasses use the client through the protected
 * field. DefaultPolicy builds a retry policy for HttpRequestUnauthorizedException that refreshes
 * the stored IUserToken and puts its token back on the client between attempts. Dispose releases
 * the client and the semaphore and clears both fields.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using IdentityModel.Client;
using Polly;
using Polly.Http;

namespace Welvidex.Opentree.WebApi
{
    public abstract class AbstractApi : IDisposable
    {
        protected PollyHttpClient _client;

        /// <summary>
        /// Policy set 
        /// </summary>
        public AsyncPolicy PollyPolicy { get; set; }

        /// <summary>
        /// Gets the <see cref="IUserToken" />.
        /// </summary>
        public IUserToken UserToken { get; }

        public AbstractApi(Uri basePath, IUserToken token, bool allowUntrustedSSL)
            : this(basePath.ToString(), token, allowUntrustedSSL)
        {
        }

        /// <summary>
        /// Only this overload stores UserToken. With any other constructor it stays null, so
        /// DefaultPolicy retries without refreshing.
        /// </summary>
        public AbstractApi(string basePath, IUserToken identity, bool allowUntrustedSSL)
            : this(basePath, identity.Token, allowUntrustedSSL)
        {
            UserToken = identity;
        }

        public AbstractApi(Uri basePath, string token = "", bool allowUntrustedSSL = false)
            : this(basePath.ToString(), token, allowUntrustedSSL)
        {
        }

        /// <summary>
        /// All overloads end here. A null, empty or whitespace token leaves no bearer token set
        /// until SetBearerToken is called.
        /// </summary>
        public AbstractApi(string basePath, string token = "", bool allowUntrustedSSL = false)
        {
            _client = new PollyHttpClient(allowUntrustedSSL);

            SetBasePath(basePath);

            if (!string.IsNullOrWhiteSpace(token))
            {
                _client.SetBearerToken(token);
            }
        }

        /// <summary>
        /// Field initializers run before any constructor body, so this exists once construction
        /// ends. A SemaphoreSlim of 200 admits up to 200 concurrent holders.
        /// </summary>
        protected SemaphoreSlim _maxCallsLimiter = new SemaphoreSlim(200);

        public void SetBearerToken(string token)
        {
            _client.SetBearerToken(token);
        }

        public string GetBasePath()
        {
            return _client.BaseAddress.ToString();
        }

        public void SetBasePath(string basePath)
        {
            _client.SetBasePath(basePath);
        }

        protected AsyncPolicy DefaultPolicy(CancellationToken cancellationToken)
        {
            // Up to two retries, one second apart, on an unauthorized exception thrown directly or
            // as an inner exception. Before each retry the token is refreshed and copied onto the
            // client. It wraps WebAppPolicy.Default, so that policy runs inside each attempt.
            return Policy.Handle<HttpRequestUnauthorizedException>()
                           .OrInnerException<HttpRequestUnauthorizedException>()
                           .WaitAndRetryAsync(2, i => TimeSpan.FromSeconds(1),
                               async (ex, ts) =>
                               {
                                   await (this.UserToken?.Refresh(_client.AllowUntrustedSSL, cancellationToken) ?? Task.CompletedTask);
                                   if (this.UserToken != null)
                                   {
                                       _client.SetBearerToken(this.UserToken.Token);
                                   }
                               })
            .WrapAsync(WebAppPolicy.Default(cancellationToken));
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The null-conditional calls and the nulling below make a second Dispose do
                // nothing.
                this._client?.Dispose();
                this._maxCallsLimiter?.Dispose();
                this._maxCallsLimiter = null;
                this._client = null;
            }
        }
    }
}
