/*
 * Memberless IRightIdentifier that ProductRights.CreateWorkflowRight puts on every workflow right.
 */
namespace Welvidex.Opentree.Identity
{
    public class ApplicationWorkflowRightIdentifier : IRightIdentifier
    {
    }
}
