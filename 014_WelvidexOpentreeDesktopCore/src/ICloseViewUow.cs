namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Closes a view on the server.
    /// </summary>
    public interface ICloseViewUow : IUnitOfWork
    {
    }
}
