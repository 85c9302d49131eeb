namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Fault raised when the role member cannot be found.
    /// </summary>
    public class RoleMemberNotFoundFault
    {
    }
}
