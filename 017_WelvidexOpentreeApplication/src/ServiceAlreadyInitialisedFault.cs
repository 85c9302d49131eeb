namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault sent when a request is sent to initialise the service, but it is already initialised
    /// </summary>
    public class ServiceAlreadyInitialisedFault
    {
    }
}
