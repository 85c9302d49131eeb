/*
 * Domain is explicitly 0, so Cabinet takes the next value, 1.
 */
namespace Welvidex.Opentree.Identity
{
    public enum SecurityType
    {
        Domain = 0,
        Cabinet
    }
}
