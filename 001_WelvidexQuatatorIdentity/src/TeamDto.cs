using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    /// <summary>
    /// A team with its roles.
    /// </summary>
    public class TeamDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<RoleDto> Roles { get; set; } = new List<RoleDto>();
    }
}
