/*
 * A Serilog enricher that stamps each log event with an ApplicationName property holding the name
 * given at construction, and leaves any ApplicationName already on the event in place.
 */
using System;
using Serilog.Core;
using Serilog.Events;

namespace Internal.Build.Common
{
    public class ApplicationNameLogEnricher : ILogEventEnricher
    {
        private readonly string _applicationName;
        public ApplicationNameLogEnricher(string applicationName)
        {
            // Rejects null, empty and whitespace-only names, so a name of "  " trims to empty and
            // throws.
            if (string.IsNullOrEmpty(applicationName) || string.IsNullOrEmpty(applicationName.Trim())) throw new ArgumentNullException("applicationName");
            _applicationName = applicationName;
        }

        public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
        {
            if (logEvent == null) throw new ArgumentNullException("logEvent");
            if (propertyFactory == null) throw new ArgumentNullException("propertyFactory");
            logEvent.AddPropertyIfAbsent(propertyFactory.CreateProperty("ApplicationName", _applicationName));
        }
    }
}
