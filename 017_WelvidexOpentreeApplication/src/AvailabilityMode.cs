/*
 * Availability filter modes: match a value, exclude it, or any country.
 */
namespace Welvidex.Opentree.Application
{
    public enum AvailabilityMode
    {
        Is,
        IsNot,
        AnyCountry
    }
}
