/*
 * Defines the numbering list response and the component DTOs that describe filename parts:
 * keywords with chosen values, versions, sequence ranges, separators and freetypes. Each component
 * carries a byte Order, so positions run from 0 to 255.
 */
namespace Welvidex.Opentree.Application
{
	public class GetNumberingsResponse
	{
		/// <summary>
		/// Numberings has no initializer and is null until assigned.
		/// </summary>
		public System.Collections.Generic.List<NumberingDto> Numberings { get; set; }
	}

	public class NewKeywordComponentDto
	{
		public string KeywordId { get; set; }
		public System.Collections.Generic.List<NewKeywordValueComponentDto> Values { get; set; } = new System.Collections.Generic.List<NewKeywordValueComponentDto>();
		public System.Byte Order { get; set; }
	}

	public class NewKeywordValueComponentDto
	{
		public System.Guid KeywordValueId { get; set; }
		public string Value { get; set; }
	}

	public class NewVersionComponentDto
	{
		/// <summary>
		/// Versions starts empty, so an unset version component lists no versions.
		/// </summary>
		public System.Collections.Generic.List<string> Versions { get; set; } = new System.Collections.Generic.List<string>();
		public System.Byte Order { get; set; }
	}

	public class NewSequenceComponentDto
	{
		public System.Int32 RangeStart { get; set; }
		public System.Int32 RangeEnd { get; set; }
		public System.Byte Order { get; set; }
	}

	public class NewSeparatorComponentDto
	{
		public string Separator { get; set; }
		public System.Byte Order { get; set; }
	}

	public class FreetypeComponentDto
	{
		public System.Byte Order { get; set; }
    }

	public class NumberingDto
	{
		public long Id { get; set; }
		public string Name { get; set; }
	}
}
