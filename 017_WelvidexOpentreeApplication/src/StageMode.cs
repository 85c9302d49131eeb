/*
 * Stage filter modes: only is or is not.
 */
namespace Welvidex.Opentree.Application
{
    public enum StageMode
    {
        Is,
        IsNot
    }
}
