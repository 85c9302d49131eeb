/*
 * Empty marker type signalling that a keyword value was not found.
 */
namespace Welvidex.Opentree.Application
{
    public class KeywordValueNotFoundFault
    {
        
    }
}
