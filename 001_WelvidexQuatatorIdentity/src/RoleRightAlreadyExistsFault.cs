namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Fault raised when a role is given a right it already has.
    /// </summary>
    public class RoleRightAlreadyExistsFault
    {
    }
}
