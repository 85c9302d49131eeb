/*
 * Returns next sequence values keyed by string, starting from an empty dictionary.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
	public class SelectNumberingGetNextSequenceResponse
    {
        public Dictionary<string, SequenceDto> Sequences { get; set; } = new Dictionary<string, SequenceDto>();      
    }
}
