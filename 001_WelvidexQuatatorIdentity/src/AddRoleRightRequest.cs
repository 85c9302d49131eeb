/*
 * Holds one URI string, which ProductRights.GetRightByUri can resolve to a Right.
 */
namespace Welvidex.Opentree.Identity
{
    public class AddRoleRightRequest
    {
        public string RightUri { get; set; }
    }
}
