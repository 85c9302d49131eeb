/*
 * Request body carrying only the name for a new stage.
 */
namespace Welvidex.Opentree.Application
{
	public class CreateStageRequest
	{
		public string Name { get; set; }
	}
}
