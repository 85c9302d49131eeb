/*
 * Source filter modes: is, is not, or local.
 */
namespace Welvidex.Opentree.Application
{
    public enum SourceMode
    {
        Is,
        IsNot,
        Local
    }
}
