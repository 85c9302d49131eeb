/*
 * Stage data shape made of a Guid identifier and a name.
 */
namespace Welvidex.Opentree.Application
{
	public class StageDto
	{
		public System.Guid Id { get; set; }
		public string Name { get; set; }
	}
}
