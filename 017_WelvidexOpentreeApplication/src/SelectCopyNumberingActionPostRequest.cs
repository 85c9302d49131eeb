using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Same shape as the numbering post; the maps start empty so missing properties are never null.
    /// </summary>
    public class SelectCopyNumberingActionPostRequest
    {	
        public Dictionary<string, SequenceDto> Sequences { get; set; } = new Dictionary<string, SequenceDto>(); //Key is columnName of sequence to allow for consumers as yet unknown

        public Dictionary<string, string> Versions { get; set; } = new Dictionary<string, string>(); //Key is columnName of version of version to allow for consumers as yet unknown

        public Dictionary<string, string> Freetypes { get; set; } = new Dictionary<string, string>();
    }
}
