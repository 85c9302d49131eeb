/*
 * IDL group filter modes: is, is not, or any group.
 */
namespace Welvidex.Opentree.Application
{
    public enum IDLGroupMode
    {
        Is,
        IsNot,
        AnyIDLGroup
    }
}
