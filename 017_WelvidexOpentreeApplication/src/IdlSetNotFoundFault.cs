/*
 * Empty marker type signalling that a requested set was not found.
 */
namespace Welvidex.Opentree.Application
{
    public class IdlSetNotFoundFault
    {
    }
}
