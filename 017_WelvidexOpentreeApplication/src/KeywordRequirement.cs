/*
 * How required a keyword is: optional by default, mandatory, or preferred.
 */
namespace Welvidex.Opentree.Application
{
    public enum KeywordRequirement
    {
        Optional,
        Mandatory,
        Preferred,
    }
}
