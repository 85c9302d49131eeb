/*
 * Serilog enricher that stamps each log event with an ApplicationName property whose value is
 * fixed in the constructor.
 */
using Serilog.Core;
using Serilog.Events;
using System;

namespace Serilog.Enrichers
{
    public class ApplicationNameLogEnricher : ILogEventEnricher
    {
        private string _applicationName;

        public ApplicationNameLogEnricher(string applicationName)
        {
            // The Trim check also rejects whitespace-only names such as "   ", reporting them as
            // ArgumentNullException.
            if (string.IsNullOrEmpty(applicationName) || string.IsNullOrEmpty(applicationName.Trim()))
            {
                throw new ArgumentNullException(nameof(applicationName));
            }

            _applicationName = applicationName;
        }

        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            if (logEvent == null)
            {
                throw new ArgumentNullException(nameof(logEvent));
            }

            if (propertyFactory == null)
            {
                throw new ArgumentNullException(nameof(propertyFactory));
            }

            // AddPropertyIfAbsent leaves an ApplicationName already on the event unchanged, so a
            // value set earlier takes precedence over this one.
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ApplicationName", _applicationName));
        }
    }
}
