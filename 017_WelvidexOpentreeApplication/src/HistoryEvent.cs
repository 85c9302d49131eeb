using System.Collections.Generic;
using System.Linq;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides functionality to serialize and deserialize IHistoryEvent objects.
    /// </summary>
    public static class HistoryEvent
    {
        /// <summary>
        /// Serializes the provided history event object to a JSON string.
        /// </summary>
        /// <param name="historyEvent">The IHistoryEvent to serialize to a JSON object.</param>
        public static string Serialize(IHistoryEvent historyEvent)
        {
            // Uses the WithObjectName settings, so the concrete type is written into the JSON;
            // Deserialize depends on that to rebuild the right class.
            return Newtonsoft.Json.JsonConvert.SerializeObject(value: historyEvent, settings: JsonSerializerConstants.State.WithObjectName);
        }

        /// <summary>
        /// Serializes the provided list of history event objects to a list of JSON strings.
        /// </summary>
        /// <param name="historyEvents">The list of IHistoryEvent's to serialize to a list of JSON objects.</param>
        public static IList<string> Serialize(IList<IHistoryEvent> historyEvents)
        {
            // A null or empty list gives a new empty list, never null.
            if (historyEvents == null || !historyEvents.Any()) return new List<string>();
            // Order is kept, and each event is serialized on its own.
            return historyEvents.Select(e => Serialize(e)).ToList();
        }

        /// <summary>
        /// Deserializes the provided JSON string to an IHistoryEvent object.
        /// </summary>
        /// <param name="historyEvent">The JSON string to deserialize to an IHistoryEvent.</param>
        public static IHistoryEvent Deserialize(string historyEvent)
        {
            // A null or empty string returns null instead of throwing.
            if (string.IsNullOrEmpty(historyEvent)) return null;
            // Reads back against the IHistoryEvent interface, which only works with the same
            // type-naming settings used by Serialize.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IHistoryEvent>(value: historyEvent, settings: JsonSerializerConstants.State.WithObjectName);
        }
        /// <summary>
        /// Deserializes the provided list of JSON strings to a list of IHistoryEvent objects.
        /// </summary>
        /// <param name="historyEvents">The list of JSON strings to deserialize to a list of IHistoryEvent.</param>
        public static IList<IHistoryEvent> Deserialize(IList<string> historyEvents)
        {
            // A null or empty list gives a new empty list.
            if (historyEvents == null || !historyEvents.Any()) return new List<IHistoryEvent>();
            // Items that are null or empty become null entries, so the list keeps its length and
            // order.
            return historyEvents.Select(e => Deserialize(e)).ToList();
        }
    }
}
