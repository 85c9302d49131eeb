/*
 * Empty marker type signalling that a requested drawer type was not found.
 */
namespace Welvidex.Opentree.Application
{
    public class DrawerTypeNotFoundFault
    {
    }
}
