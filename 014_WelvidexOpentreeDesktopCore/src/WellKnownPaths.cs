namespace Welvidex.Opentree.Desktop.Core
{
    public static class WellKnownPaths
    {
        /// <summary>
        /// Used as a default service URI to differentiate from the full paths. 
        /// string used to identify a original (non-custom opentree) file format
        /// </summary>
        public const string PROTOCOL = "opentree://";
    }
}
