namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Fault raised when the securable cannot be found.
    /// </summary>
    public class SecurableNotFoundFault
    {
    }
}
