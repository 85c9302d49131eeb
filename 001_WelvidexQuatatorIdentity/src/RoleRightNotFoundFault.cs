namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Fault raised when the role does not hold the right.
    /// </summary>
    public class RoleRightNotFoundFault
    {
    }
}
