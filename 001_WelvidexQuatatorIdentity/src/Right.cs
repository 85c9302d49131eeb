/*
 * Adds an identifier, name and description to RightIdentity, whose equality compares Uri alone.
 */
namespace Welvidex.Opentree.Identity
{
    public class Right : RightIdentity
    {
        public IRightIdentifier Identifier { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
