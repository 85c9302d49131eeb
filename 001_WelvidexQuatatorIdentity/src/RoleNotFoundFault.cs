namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Fault raised when the role cannot be found.
    /// </summary>
    public class RoleNotFoundFault
    {
    }
}
