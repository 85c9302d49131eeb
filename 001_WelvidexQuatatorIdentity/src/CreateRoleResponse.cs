/*
 * Holds one Guid role id, Guid.Empty until assigned.
 */
using System;

namespace Welvidex.Opentree.Identity
{
    public class CreateRoleResponse
    {
        public Guid RoleId { get; set; }
    }
}
