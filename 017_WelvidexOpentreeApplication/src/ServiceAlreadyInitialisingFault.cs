namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault sent when a request is sent to initialise the service, but it is already initialising
    /// </summary>
    public class ServiceAlreadyInitialisingFault
    {
    }
}
