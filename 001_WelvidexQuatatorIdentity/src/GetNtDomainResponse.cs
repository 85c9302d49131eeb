/*
 * Wraps an NtDomainDto list, which stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Identity
{
    public class GetNtDomainResponse
    {
        public List<NtDomainDto> Domains { get; set; }
    }
}
