/*
 * Memberless payload that ParseWorkflowUri passes to WebApiFault.Create when a URI is rejected.
 */
namespace Welvidex.Opentree.Identity
{
    public class InvalidWorkflowRightUriFault
    {
    }
}
