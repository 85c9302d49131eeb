using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
	/// <summary>Message Contract to indicate not all FormatTags could be replaced</summary>
	public class DocumentNumberFormatIncompleteFault
	{
	}

	/// <summary>Message Contract to indicate the invalid filename was created</summary>
	public class InvalidFilenameFault
	{
	}
	
	/// <summary>Message Contract to indicate the invalid filetype was assigned to the user file</summary>
	public class InvalidFiletypeFault
	{
	}

	/// <summary>Message Contract to indicate no component row was registered with numbering</summary>
	public class MissingNumberingComponentFault
	{
	}

	/// <summary>Message Contract to indicate number already in use</summary>
	public class NumberAlreadyInUseFault
	{
	}

	/// <summary>Message Contract to indicate numbering name already in use</summary>
	public class NumberingNameAlreadyInUseFault
	{
	}

	/// <summary>Message Contract to indicate no numbering found</summary>
	public class NumberingNotFoundFault
	{
	}

	/// <summary>Message Contract to indicate number not reserved</summary>
	public class NumberNotReservedFault
    {
    }
}
