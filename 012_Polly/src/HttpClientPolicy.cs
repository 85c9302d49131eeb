/*
 * Builds Polly async policies for HTTP calls, and each one reacts only to HttpRequestException,
 * whether thrown directly or nested as an inner exception. Any other exception passes straight to
 * the caller. Each method returns a new policy instance, so a caller must keep and reuse one
 * instance for its settings to carry across calls. The circuit breakers in particular keep their
 * open or closed state inside that instance.
 */
using System;

namespace Polly
{
    public static class HttpClientPolicy
    {
        /// <summary>
        /// Waits 1 + attempt seconds before each of five retries: 2, 3, 4, 5 and 6 seconds, 20
        /// seconds of waiting in all. That allows up to six executions before the last exception is
        /// rethrown.
        /// </summary>
        public static AsyncPolicy TryFiveTimesOverFifteenSeconds()
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .WaitAndRetryAsync(5, retryAttempt => TimeSpan.FromSeconds(1 + retryAttempt));
        }

        /// <summary>
        /// Retries handled failures without end, one second apart; only success or an unhandled
        /// exception ends it.
        /// </summary>
        public static AsyncPolicy TryForeverOncePerSecondAsync()
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .WaitAndRetryForeverAsync(i => TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// onRetry runs before each one-second wait; the exception and delay are discarded.
        /// </summary>
        public static AsyncPolicy TryForeverOncePerSecondAsync(Action onRetry)
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .WaitAndRetryForeverAsync(i => TimeSpan.FromSeconds(1), (ex, ts) => onRetry());
        }

        /// <summary>
        /// Same endless retry, with the caller's fixed interval used for every attempt.
        /// </summary>
        public static AsyncPolicy TryForeverOncePerIntervalAsync(TimeSpan interval)
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .WaitAndRetryForeverAsync(i => interval);
        }

        public static AsyncPolicy TryForeverOncePerIntervalAsync(TimeSpan interval, Action onRetry)
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .WaitAndRetryForeverAsync(i => interval, (ex, ts) => onRetry());
        }

        /// <summary>
        /// Retries up to three times with no delay, so at most four executions before the last
        /// handled exception reaches the caller.
        /// </summary>
        public static AsyncPolicy FailFast()
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .RetryAsync(3);
        }

        /// <summary>
        /// onRetry receives the 1-based retry number, 1 to 3.
        /// </summary>
        public static AsyncPolicy FailFast(Action<int> onRetry)
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .RetryAsync(3, (ex, count) => onRetry(count));
        }

        /// <summary>
        /// Opens after two consecutive handled failures and, for 10 seconds, rejects calls with
        /// BrokenCircuitException without running them. The first call after that is a trial that
        /// closes or reopens it.
        /// </summary>
        public static AsyncPolicy TimeoutCircuitBreaker()
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .CircuitBreakerAsync(2, TimeSpan.FromSeconds(10));
        }

        /// <summary>
        /// Same delay formula with a caller-set count: retries = 3 waits 2, 3 and 4 seconds.
        /// </summary>
        public static AsyncPolicy RetryWithIncreasingTimeout(int retries)
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .WaitAndRetryAsync(retries, retryAttempt => TimeSpan.FromSeconds(1 + retryAttempt));
        }

        /// <summary>
        /// exceptionNum consecutive failures open the circuit for durationOfBreak, and Polly
        /// rejects an exceptionNum below 1.
        /// </summary>
        public static AsyncPolicy CircuitBreaker(int exceptionNum, TimeSpan durationOfBreak)
        {
            return Policy
                .Handle<System.Net.Http.HttpRequestException>()
                .OrInnerException<System.Net.Http.HttpRequestException>()
                .CircuitBreakerAsync(exceptionNum, durationOfBreak);
        }
    }
}
