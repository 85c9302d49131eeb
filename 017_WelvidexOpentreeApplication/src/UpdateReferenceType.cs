/*
 * Reference update operations: create or delete.
 */
namespace Welvidex.Opentree.Application
{
    public enum UpdateReferenceType
    {
        Create, Delete
    }
}
