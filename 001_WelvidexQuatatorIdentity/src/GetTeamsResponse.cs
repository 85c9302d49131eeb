/*
 * All three lists start empty, so callers can add to them without first creating them.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    public class GetTeamsResponse
    {
        public List<TeamDto> Teams { get; set; } = new List<TeamDto>();
        public List<RoleMemberDto> AllUsers { get; set; } = new List<RoleMemberDto>();
        public List<RightDto> AllRights { get; set; } = new List<RightDto>();
    }
}
