namespace Welvidex.Opentree.Desktop.Core.Service
{
    /// <summary>
    /// Checks that the identity, application and communication services answer at an address, then sets up the connection.
    /// </summary>
    public interface IConnectToServiceCommand : ICommand
    {
    }
}
