/*
 * Stateless class implementing IActionIdentifier; no members, so type conveys all meaning.
 */
namespace Welvidex.Opentree.Application
{
	public class SelectExportFilesActionIdentifier : IActionIdentifier
	{

	}
}
