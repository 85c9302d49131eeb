using System;
using System.Threading;
using System.Threading.Tasks;

namespace Polly.Http
{
    /// <summary>
    /// Runs a request through a policy with its input, as <see cref="Welvidex.Opentree.WebApi.PollyHttpClient"/> sends it.
    /// </summary>
    public static class PolicyExecutionExtensions
    {
        /// <summary>
        /// Executes the action with its input through the policy.
        /// </summary>
        public static Task<TResult> ExecuteAsync<TInput, TResult>(this AsyncPolicy policy, Func<TInput, CancellationToken, Task<TResult>> action, TInput input, CancellationToken cancellationToken)
        {
            return policy.ExecuteAsync(token => action(input, token), cancellationToken);
        }

        /// <summary>
        /// Executes the action through the policy, each try passing through this circuit breaker.
        /// </summary>
        public static Task<TResult> ExecuteWrappedAsync<TInput, TResult>(this AsyncPolicy circuitBreaker, Func<TInput, CancellationToken, Task<TResult>> action, AsyncPolicy policy, TInput input, CancellationToken cancellationToken)
        {
            return policy.WrapAsync(circuitBreaker).ExecuteAsync(action, input, cancellationToken);
        }
    }
}
