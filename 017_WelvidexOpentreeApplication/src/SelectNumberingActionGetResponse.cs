/*
 * Numbering options returned to the client: an IsMultiple flag, the filename and name formats, and
 * lists of required freetypes, versions and sequences, plus the issued sequences.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    public class SelectNumberingActionGetResponse
    {
        public bool IsMultiple { get; set; }

        public string FilenameFormat { get; set; }

        public string NameFormat { get; set; }

        /// <summary>
        /// All four lists start empty rather than null.
        /// </summary>
        public List<RequiredFreetypeDto> RequiredFreetypes { get; set; } = new List<RequiredFreetypeDto>();

        public List<RequiredVersionDto> RequiredVersions { get; set; } = new List<RequiredVersionDto>();

        public List<RequiredSequenceDto> RequiredSequences { get; set; } = new List<RequiredSequenceDto>();

        public List<IssuedSequenceDto> IssuedSequences { get; set; } = new List<IssuedSequenceDto>();
    }
}
