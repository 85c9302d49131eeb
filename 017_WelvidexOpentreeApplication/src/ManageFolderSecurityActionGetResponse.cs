/*
 * Returns the teams for a folder's security split into inherited, allowed, blocked and available
 * lists, none of them defaulted.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class ManageFolderSecurityActionGetResponse
    {
        public List<TeamDto> InheritedTeams { get; set; }

        public List<TeamDto> AllowedTeams { get; set; }

        public List<TeamDto> BlockedTeams { get; set; }

        public List<TeamDto> AvailableTeams { get; set; }
    }
}
