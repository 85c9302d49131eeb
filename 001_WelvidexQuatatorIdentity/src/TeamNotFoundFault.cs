/*
 * Carries a single team Guid, which is Guid.Empty until set.
 */
using System;

namespace Welvidex.Opentree.Identity
{
    public class TeamNotFoundFault
    {
        public Guid TeamId { get; set; }
    }
}
