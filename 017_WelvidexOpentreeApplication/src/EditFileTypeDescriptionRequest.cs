/*
 * Request body carrying only a new description for a file type.
 */
namespace Welvidex.Opentree.Application
{
	public class EditFileTypeDescriptionRequest
	{
		public string Description { get; set; }
	}
}
