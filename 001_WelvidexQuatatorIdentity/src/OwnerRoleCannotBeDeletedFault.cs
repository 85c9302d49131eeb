namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Fault raised when a delete targets the owner role.
    /// </summary>
    public class OwnerRoleCannotBeDeletedFault
    {
    }
}
