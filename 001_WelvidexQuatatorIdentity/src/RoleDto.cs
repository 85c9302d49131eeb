using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// A role of a team with its members and rights.
    /// </summary>
    public class RoleDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<RoleMemberDto> Members { get; set; } = new List<RoleMemberDto>();
        public List<RightDto> Rights { get; set; } = new List<RightDto>();
    }
}
