/*
 * Request body carrying only a new description for a template.
 */
namespace Welvidex.Opentree.Application
{
	public class EditTemplateDescriptionRequest
	{
		public string Description { get; set; }
	}
}
