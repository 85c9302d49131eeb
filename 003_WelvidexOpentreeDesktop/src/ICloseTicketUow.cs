namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: close ticket.
    /// </summary>
    public interface ICloseTicketUow : IUnitOfWork
    {
    }
}
