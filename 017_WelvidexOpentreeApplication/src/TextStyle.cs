/*
 * Text case styles: unchanged, upper case or lower case.
 */
namespace Welvidex.Opentree.Application
{
    public enum TextStyle
    {
        None,
        UpperCase,
        LowerCase
    }
}
