/*
 * Empty marker type signalling that a requested group was not found.
 */
namespace Welvidex.Opentree.Application
{
    public class IdlGroupNotFoundFault
    {
    }
}
