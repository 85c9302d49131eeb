using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Body of the numbering selection post. All three maps start empty rather than null, so an
    /// omitted property deserializes to an empty map.
    /// </summary>
    public class SelectNumberingActionPostRequest
    {
        public Dictionary<string, SequenceDto> Sequences { get; set; } = new Dictionary<string, SequenceDto>(); //Key is columnName of sequence to allow for consumers as yet unknown

        public Dictionary<string, string> Versions { get; set; } = new Dictionary<string, string>(); //Key is columnName of version of version to allow for consumers as yet unknown
        
        /// <summary>
        /// Free-type values keyed the same way as the other maps; no key rule is enforced here.
        /// </summary>
        public Dictionary<string, string> Freetypes { get; set; } = new Dictionary<string, string>();
    }
}
