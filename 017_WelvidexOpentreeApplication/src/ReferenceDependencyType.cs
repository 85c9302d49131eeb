/*
 * Reference dependency kinds; Dependent is zero, so it is the default.
 */
namespace Welvidex.Opentree.Application
{
    public enum ReferenceDependencyType
    {
        Dependent,
        Independent,
        Bound
    }
}
