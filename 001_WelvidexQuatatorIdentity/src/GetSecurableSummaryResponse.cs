/*
 * Pairs a securable id, Guid.Empty by default, with a team list that starts empty.
 */
using System;
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    public class GetSecurableSummaryResponse
    {
        public Guid SecurableId { get; set; }
        public List<TeamDto> Teams { get; set; } = new List<TeamDto>();
    }
}
