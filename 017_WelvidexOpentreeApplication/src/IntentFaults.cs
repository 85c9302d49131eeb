using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Application
{
	/// <summary>Message Contract to indicate the supplied File Type is already in use on the corresponding intent</summary>
	public class IntentAlreadyContainsFileTypeFault
	{
	}
	
	/// <summary>Message Contract to indicate the supplied Template is already in use on the corresponding intent</summary>
	public class IntentAlreadyContainsTemplateFault
	{
	}
	
	/// <summary>Message Contract to indicate the supplied Intent Name is already in use</summary>
	public class IntentNameAlreadyInUseFault
	{
	}
}
