/*
 * Response wrapping a single stage, held as one StageDto value.
 */
namespace Welvidex.Opentree.Application
{
	public class GetStageResponse
	{
		public StageDto Stage { get; set; }
	}
}
