using Polly;

namespace Welvidex.Opentree.WebApi
{
    /// <summary>
    /// Polly circuit breaker
    /// </summary>
    public interface IPollyCircuitBreaker
    {
        /// <summary>
        /// Add circuit breaker
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="policy">policy</param>
        void AddCircuitBreaker(string key, AsyncPolicy policy = null);

        /// <summary>
        /// Get policy
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>policy or null if key does not exist</returns>
        AsyncPolicy Get(string key);
    }
}
