/*
 * Response carrying a list of StageDto values, null until assigned.
 */
namespace Welvidex.Opentree.Application
{
	public class GetStagesResponse
	{
		public System.Collections.Generic.List<StageDto> Stages { get; set; }
	}
}
