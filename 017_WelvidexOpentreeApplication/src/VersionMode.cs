/*
 * Version filter modes: is, is not, or the current version.
 */
namespace Welvidex.Opentree.Application
{
    public enum VersionMode
    {
        Is,
        IsNot,
        Current
    }
}
