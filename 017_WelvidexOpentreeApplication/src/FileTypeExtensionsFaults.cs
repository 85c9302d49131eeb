using Welvidex.Opentree.WebApi;
using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
	public class FileTypeExtensionsAlreadyInUseFault
	{
		/// <summary>
		/// Lists the extensions that clashed, so the caller can report each.
		/// </summary>
		public List<string> Extensions { get; set; }
	}
	
	public class FileTypeExtensionsNotFoundFault
	{
		/// <summary>
		/// Lists the extensions not present on the file type.
		/// </summary>
		public List<string> Extensions { get; set; }
	}
	
	/// <summary>Message Contract to indicate the supplied File Type Name is already in use</summary>
	public class FileTypeNameAlreadyInUseFault
	{
	}
}
