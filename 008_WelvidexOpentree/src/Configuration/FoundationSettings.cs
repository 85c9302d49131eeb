/*
 * Global, settable expected maximum unit-of-work time, defaulting to 10 * 1000 = 10000.
 */
namespace Welvidex.Opentree.Configuration
{
    public static class FoundationSettings
    {
        public static long ExpectedMaxUowTime { get; set; } = 10 * 1000;
    }
}
