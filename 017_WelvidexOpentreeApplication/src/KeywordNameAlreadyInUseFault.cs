/*
 * Empty marker type signalling that a keyword name is already taken.
 */
namespace Welvidex.Opentree.Application
{
    public class KeywordNameAlreadyInUseFault
    {
    }
}
