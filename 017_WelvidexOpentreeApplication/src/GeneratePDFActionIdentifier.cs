/*
 * Memberless IActionIdentifier marker; instances hold no state, so only type matters.
 */
namespace Welvidex.Opentree.Application
{
	public class GeneratePDFActionIdentifier : IActionIdentifier
	{

	}
}
