namespace Welvidex.Opentree.Desktop.Core.Service
{
    /// <summary>
    /// Connects to the Opentree services at an address.
    /// </summary>
    public interface IConnectToServiceUow : IUnitOfWork
    {
    }
}
