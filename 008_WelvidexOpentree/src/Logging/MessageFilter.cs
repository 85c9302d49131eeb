/*
 * Serilog event filter that drops any event whose rendered message contains one of a list of
 * substrings, with the list loadable from a JSON array of strings.
 */
namespace Welvidex.Opentree.Logging
{
    using System.Collections.Generic;
    using System.Linq;
    using System;
    using Serilog.Core;
    using Serilog.Events;

    using Newtonsoft.Json;
    using System.IO;

    public class MessageFilter : ILogEventFilter
    {
        List<string> isEnabledList = new List<string>();

        public MessageFilter(List<string> filters)
        {
            if (filters == null) throw new ArgumentNullException(nameof(filters));

            this.isEnabledList = filters.ToList();
        }

        public bool IsEnabled(LogEvent logEvent)
        {
            if (logEvent == null) throw new ArgumentNullException(nameof(logEvent));

            // Returning false suppresses the event; matching is case-sensitive, so a filter
            // "heartbeat" drops "Sent heartbeat" but not "Heartbeat sent".
            return !isEnabledList.Any(filter => logEvent.RenderMessage().Contains(filter));
        }

        public static MessageFilter LoadFromFile(string filterFileFullPath)
        {
            if (File.Exists(filterFileFullPath))
            {
                using (var fs = new FileStream(filterFileFullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var sr = new StreamReader(fs))
                {
                    var content = sr.ReadToEnd();

                    // JSON null becomes an empty list; like a missing file, it lets every event
                    // through.
                    return new MessageFilter(JsonConvert.DeserializeObject<List<string>>(content) ?? new List<string>());
                }
            }

            Serilog.Log.Warning($"MessageFilter: No logging filter file found at: {filterFileFullPath}");
            return new MessageFilter(new List<string>());
        }
    }
}
