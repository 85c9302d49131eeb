/*
 * Ticket states, from queued through awaiting transfer to cancelled or complete.
 */
namespace Welvidex.Opentree.Application
{
    public enum TicketStatus
    {
        Queued,
        AwaitingTransfer,
        Cancelled,
        TransferComplete
    }
}
