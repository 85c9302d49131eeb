namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A fault that indicates that a requested application could not be found.
    /// </summary>
    public class ApplicationNotFoundFault
    {        
    }
}
