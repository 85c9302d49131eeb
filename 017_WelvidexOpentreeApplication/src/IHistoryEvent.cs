/*
 * Common shape of a document history event: document id, time, user id and display name.
 */
using System;

namespace Welvidex.Opentree.Application
{
    public interface IHistoryEvent
    {
        long DocumentId { get; set; }
        DateTime Date { get; set; }
        long UserId { get; set; }
        string UserDisplayName { get; set; }
    }
}
