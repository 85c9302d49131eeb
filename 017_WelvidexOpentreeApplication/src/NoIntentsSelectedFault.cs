/*
 * Empty marker type signalling that an action required at least one intent.
 */
namespace Welvidex.Opentree.Application
{
    public class NoIntentsSelectedFault
    {
    }
}
