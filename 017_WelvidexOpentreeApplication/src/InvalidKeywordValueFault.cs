/*
 * Empty marker type signalling that a supplied keyword value is invalid.
 */
namespace Welvidex.Opentree.Application
{
    public class InvalidKeywordValueFault
    {
    }
}
