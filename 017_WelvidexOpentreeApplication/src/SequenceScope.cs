/*
 * Sequence scopes, from numbering system only, through numbering system with folder or with
 * format, to all.
 */
namespace Welvidex.Opentree.Application
{
    public enum SequenceScope
    {
        NumberingSystemOnly,
        NumberingSystemAndFolder,
        NumberingSystemAndFormat,
        All
    }
}
