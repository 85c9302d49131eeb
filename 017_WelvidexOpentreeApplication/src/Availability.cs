/*
 * Availability states an item can have, with Unknown as the zero default.
 */
namespace Welvidex.Opentree.Application
{
    public enum Availability
    {
        Unknown,
        CheckedIn,
        CheckedOut,
        LocationCheckedOut,
        Archived,
        ShowInAllCountries
    }
}
