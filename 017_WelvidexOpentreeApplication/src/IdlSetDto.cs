/*
 * A named set of IdlAliasDto entries within a context; the list starts empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class IdlSetDto
    {
        public long Id { get; set; }
        public long ContextId { get; set; }
        public string Alias { get; set; }

        public List<IdlAliasDto> IdlAliases { get; set; } = new List<IdlAliasDto>();
    }
}
