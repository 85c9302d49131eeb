/*
 * Immutable settings for ProcessSupervisor: the health check to run, how long to wait before the
 * first check, how often to check, and what to do when the check reports false.
 */
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree
{
    public class ProcessSupervisorPolicy
    {
        public Func<Task<bool>> HealthCheck { get; }
        public TimeSpan HealthCheckStartupDelay { get; }
        public TimeSpan HealthCheckInterval { get; }
        public ProcessUnhealthyPolicy HealthPolicy { get; }

        public ProcessSupervisorPolicy(
            Func<Task<bool>> healthCheck,
            TimeSpan healthCheckStartupDelay,
            TimeSpan healthCheckInterval,
            ProcessUnhealthyPolicy healthPolicy
        )
        {
            // The check is required, while the TimeSpan values and policy are stored without
            // validation.
            HealthCheck = healthCheck ?? throw new ArgumentNullException(nameof(healthCheck));
            HealthCheckStartupDelay = healthCheckStartupDelay;
            HealthCheckInterval = healthCheckInterval;
            HealthPolicy = healthPolicy;
        }

        public static ProcessSupervisorPolicy None()
        {
            // Pairs a check that always returns true with TimeSpan.MaxValue for both delay and
            // interval and the None policy, so the supervisor's unhealthy branch is never taken.
            return new ProcessSupervisorPolicy(() => Task.FromResult(true), TimeSpan.MaxValue, TimeSpan.MaxValue, ProcessUnhealthyPolicy.None);
        }
    }
}
