/*
 * Holds one settable Comment string and no other members or behavior.
 */
namespace Welvidex.Opentree.Application
{
    public class TestInteractiveActionPatchRequest
    {
        public string Comment { get; set; }
    }
}
