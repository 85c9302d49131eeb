namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: cancel ticket.
    /// </summary>
    public interface ICancelTicketUow : IUnitOfWork
    {
    }
}
