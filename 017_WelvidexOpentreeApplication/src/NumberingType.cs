/*
 * Document numbering kinds: none (zero), internal or external.
 */
namespace Welvidex.Opentree.Application
{
    public enum NumberingType
    {
        NoNumbering, InternalNumbering, ExternalNumbering
    }
}
