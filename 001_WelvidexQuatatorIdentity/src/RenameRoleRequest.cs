namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Carries the new name for a role.
    /// </summary>
    public class RenameRoleRequest
    {
        public string Name { get; set; }
    }
}
