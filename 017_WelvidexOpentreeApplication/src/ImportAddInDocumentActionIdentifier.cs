/*
 * Empty IActionIdentifier type whose class is the only information it carries.
 */
namespace Welvidex.Opentree.Application
{
	public class ImportAddInDocumentActionIdentifier : IActionIdentifier
	{

	}
}
