namespace Welvidex.Opentree.Application
{
	/// <summary>Message Contract to indicate the supplied Template Name is already in use</summary>
	public class TemplateNameAlreadyInUseFault
	{
	}
}
