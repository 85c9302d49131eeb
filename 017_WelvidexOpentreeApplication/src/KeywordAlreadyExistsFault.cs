/*
 * Empty marker type signalling that the keyword being added already exists.
 */
namespace Welvidex.Opentree.Application
{
    public class KeywordAlreadyExistsFault
    {
    }
}
