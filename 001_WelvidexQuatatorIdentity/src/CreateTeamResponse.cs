/*
 * Holds one Guid team id, Guid.Empty until assigned.
 */
using System;

namespace Welvidex.Opentree.Identity
{
    public class CreateTeamResponse
    {
        public Guid TeamId { get; set; }
    }
}
