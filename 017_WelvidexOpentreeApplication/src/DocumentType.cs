/*
 * Document kinds: the live copy (zero) or the published copy.
 */
namespace Welvidex.Opentree.Application
{
    public enum DocumentType
    {
        Live,
        Published
    }
}
