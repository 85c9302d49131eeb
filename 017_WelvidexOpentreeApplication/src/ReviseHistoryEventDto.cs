using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// History event for a revise, with a snapshot of the keyword values saved at that moment.
    /// Keywords starts as an empty list, so callers can add values without a null check.
    /// </summary>
    public class ReviseHistoryEventDto : IHistoryEvent
    {
        /// <summary>
        /// Gets or sets the Id of the document.
        /// </summary>
        public long DocumentId { get; set; }
        /// <summary>
        /// Gets or sets the date and time that the event occurred. The DateTime should be in Utc.
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// Gets or sets the id of the user that caused this event.
        /// </summary>
        public long UserId { get; set; }
        /// <summary>
        /// Gets or sets the name of the user that caused this event.
        /// </summary>
        public string UserDisplayName { get; set; }
        /// <summary>
        /// Gets or sets the set of keyword values that were saved at the time of the revise
        /// </summary>
        public List<HistoryKeyword> Keywords { get; set; } = new List<HistoryKeyword>();

        /// <summary>
        /// Adds a keyword value to the this history item
        /// </summary>
        /// <param name="keywordId"><see cref="HistoryKeyword.Id"/></param>
        /// <param name="definedKeywordValueId"><see cref="HistoryKeyword.DefinedKeywordValueId"/></param>
        /// <param name="keywordValue"><see cref="HistoryKeyword.Value"/></param>
        public void AddKeywordValue(long keywordId, long definedKeywordValueId, string keywordValue)
        {
            // Appends without checking for an existing entry with the same keyword id, so calling
            // this twice for one keyword records two values.
            this.Keywords.Add(new HistoryKeyword
            {
                Id = keywordId,
                DefinedKeywordValueId = definedKeywordValueId,
                Value = keywordValue
            });
        }
    }
}
