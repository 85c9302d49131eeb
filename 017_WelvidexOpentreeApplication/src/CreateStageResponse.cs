/*
 * Response carrying the Guid that identifies a newly created stage.
 */
namespace Welvidex.Opentree.Application
{
	public class CreateStageResponse
	{
		public System.Guid Id { get; set; }
	}
}
