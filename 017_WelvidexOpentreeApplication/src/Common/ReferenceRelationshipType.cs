/*
 * Reference relationship kinds, with None as the zero default, then Direct, Bound and Nested.
 */
namespace Welvidex.Opentree.Application.Common
{
    public enum ReferenceRelationshipType
    {
        None,Direct,Bound,Nested
    }
}
