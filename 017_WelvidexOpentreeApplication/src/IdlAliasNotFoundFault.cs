/*
 * Empty marker type signalling that a requested alias was not found.
 */
namespace Welvidex.Opentree.Application
{
    public class IdlAliasNotFoundFault
    {
    }
}
