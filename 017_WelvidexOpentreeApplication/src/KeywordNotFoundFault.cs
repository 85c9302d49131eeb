/*
 * Empty marker type signalling that a requested keyword was not found.
 */
namespace Welvidex.Opentree.Application
{
    public class KeywordNotFoundFault
    {
    }
}
