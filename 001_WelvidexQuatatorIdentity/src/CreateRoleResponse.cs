using System;

namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Returns the Guid of the created role.
    /// </summary>
    public class CreateRoleResponse
    {
        public Guid RoleId { get; set; }
    }
}
