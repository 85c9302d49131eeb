/*
 * Groups alias sets under one alias and context with a LinkedTextDirection; IdlSets starts empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class IdlGroupDto
    {
        public long Id { get; set; }
        public string Alias { get; set; }
        public long ContextId { get; set; }
        public LinkedTextDirection IdlDirection { get; set; }

        public List<IdlSetDto> IdlSets { get; set; } = new List<IdlSetDto>();
    }
}
