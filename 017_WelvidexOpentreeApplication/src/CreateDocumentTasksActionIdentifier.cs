/*
 * Implements IActionIdentifier with no members, so identification relies purely on type.
 */
namespace Welvidex.Opentree.Application
{
    public class CreateDocumentTasksActionIdentifier : IActionIdentifier
    {
    }
}
