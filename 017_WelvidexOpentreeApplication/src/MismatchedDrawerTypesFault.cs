/*
 * Empty marker type signalling that two drawer types do not match.
 */
namespace Welvidex.Opentree.Application
{
    public class MismatchedDrawerTypesFault
    {
    }
}
