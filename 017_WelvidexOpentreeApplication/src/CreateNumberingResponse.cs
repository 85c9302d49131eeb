/*
 * Response carrying the Guid that identifies a newly created numbering.
 */
namespace Welvidex.Opentree.Application
{
	public class CreateNumberingResponse
	{
        public System.Guid Id { get; set; }
	}
}
