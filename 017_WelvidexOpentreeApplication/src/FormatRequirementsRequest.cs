/*
 * Holds the request and response shapes for the format requirements of an intent and a file type.
 * The request sends four string-keyed dictionaries: keyword Guids, SequenceDto values, version
 * strings and freetype strings. The response returns two format strings, lists of required
 * freetypes, versions and sequences, and a list of issued sequences. Every collection starts
 * empty, so one left unset is empty rather than null.
 */
namespace Welvidex.Opentree.Application
{
    public class FormatRequirementsRequest
    {
        public System.Guid IntentId { get; set; }
        public System.Guid FiletypeId { get; set; }
        /// <summary>
        /// Dictionary keys are unique: adding a second entry with the same key through Add throws
        /// ArgumentException, while the indexer overwrites the old value.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, System.Guid> Keywords { get; set; } = new System.Collections.Generic.Dictionary<string, System.Guid>();
        public System.Collections.Generic.Dictionary<string, SequenceDto> Sequences { get; set; } = new System.Collections.Generic.Dictionary<string, SequenceDto>();
        public System.Collections.Generic.Dictionary<string, string> Versions { get; set; } = new System.Collections.Generic.Dictionary<string, string>();
        public System.Collections.Generic.Dictionary<string, string> Freetypes { get; set; } = new System.Collections.Generic.Dictionary<string, string>();
	}

	public class RequiredFreetypeDto
	{
		public string DefaultValue { get; set; }
		public string FormatTag { get; set; }
		/// <summary>
		/// Length is a 16-bit signed value, limited to -32768 through 32767.
		/// </summary>
		public System.Int16 Length { get; set; }
	}

	public class RequiredVersionDto
	{
		public string FormatTag { get; set; }
		public System.Collections.Generic.List<string> Versions { get; set; } = new System.Collections.Generic.List<string>();
	}

	public class SequenceDto
	{
        public int Value { get; set; }
        public string Text { get; set; }
	}

	public class RequiredSequenceDto
	{
        /// <summary>
        /// Unless assigned, a required sequence is SequenceString in LowerCase style, with
        /// RangeStart, RangeEnd and Padding all 0.
        /// </summary>
        public SequenceDataType SequenceType { get; set; } = SequenceDataType.SequenceString;
		public string FormatTag { get; set; }
		public int RangeStart { get; set; }
		public int RangeEnd { get; set; }
		public int Padding { get; set; }
		public TextStyle TextStyle { get; set; } = TextStyle.LowerCase;
	}

	public class IssuedSequenceDto
	{
		public System.Collections.Generic.List<SequenceDto> Sequences { get; set; } = new System.Collections.Generic.List<SequenceDto>();
	}

	public class FormatRequirementsResponse
	{
		public System.String FilenameFormat { get; set; }
		public System.String NameFormat { get; set; }
		public System.Collections.Generic.List<RequiredFreetypeDto> RequiredFreetypes { get; set; } = new System.Collections.Generic.List<RequiredFreetypeDto>();
		public System.Collections.Generic.List<RequiredVersionDto> RequiredVersions { get; set; } = new System.Collections.Generic.List<RequiredVersionDto>();
		public System.Collections.Generic.List<RequiredSequenceDto> RequiredSequences { get; set; } = new System.Collections.Generic.List<RequiredSequenceDto>();
		public System.Collections.Generic.List<IssuedSequenceDto> IssuedSequences { get; set; } = new System.Collections.Generic.List<IssuedSequenceDto>();
	}
}
