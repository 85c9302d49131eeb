/*
 * Returns the copy source with its filename and name formats, the freetypes, versions and
 * sequences those formats need, and sequences already issued; every list starts empty.
 */
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
	public class SelectCopyNumberingActionGetResponse
    {
        public PasteSourceDocumentDto SourceDocument { get; set; }

        public string FilenameFormat { get; set; }

        public string NameFormat { get; set; }

        public List<RequiredFreetypeDto> RequiredFreetypes { get; set; } = new List<RequiredFreetypeDto>();

        public List<RequiredVersionDto> RequiredVersions { get; set; } = new List<RequiredVersionDto>();

        public List<RequiredSequenceDto> RequiredSequences { get; set; } = new List<RequiredSequenceDto>();

        public List<IssuedSequenceDto> IssuedSequences { get; set; } = new List<IssuedSequenceDto>();
    }
}
