/*
 * Numbering system filter modes: is, is not, or any system.
 */
namespace Welvidex.Opentree.Application
{
    public enum NumberingSystemMode
    {
        Is,
        IsNot,
        AnySystem
    }
}
