/*
 * Request body carrying only the name for a new numbering.
 */
namespace Welvidex.Opentree.Application
{
	public class CreateNumberingRequest
	{
        public string Name { get; set; }
	}
}
