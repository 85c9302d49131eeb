/*
 * Memberless payload that GetRightByUri and ConvertToDto pass to WebApiFault.Create.
 */
namespace Welvidex.Opentree.Identity
{
    public class RightNotFoundFault
    {
    }
}
