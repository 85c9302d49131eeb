/*
 * Empty marker type signalling that a requested instance was not found.
 */
namespace Welvidex.Opentree.Application
{
    public class InstanceNotFoundFault
    {
    }
}
