using System;
using System.Threading;

namespace Polly
{
    /// <summary>
    /// The rule forms the policies of this library and its callers are written in.
    /// </summary>
    public static class PolicyBuilderExtensions
    {
        /// <summary>
        /// Also handles a TException found as an inner exception.
        /// </summary>
        public static PolicyBuilder OrInnerException<TException>(this PolicyBuilder builder) where TException : Exception
        {
            return builder.OrInner<TException>();
        }

        /// <summary>
        /// Retries once per interval until the token is cancelled.
        /// </summary>
        public static AsyncPolicy RetryForeverAsync(this PolicyBuilder builder, TimeSpan interval, CancellationToken token)
        {
            return builder.WaitAndRetryForeverAsync(i => interval, (ex, ts) => token.ThrowIfCancellationRequested());
        }
    }
}
