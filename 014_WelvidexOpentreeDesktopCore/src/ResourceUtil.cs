namespace Welvidex.Opentree.Desktop.Core
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    /// <summary>Resource utilisation extensions.</summary>
    public static class ResourceUtil
    {
        /// <summary>Get the required resource from given assembly.</summary>
        /// <param name="assembly">The assembly to be reviewed.</param>
        /// <param name="filename">The filename to search upon.</param>
        /// <returns>File stream of required (embedded) resource object.</returns>
        public static Stream GetStream(this Assembly assembly, string filename)
        {
            // Matches by case-insensitive suffix and takes the first in manifest order; with no
            // match, First throws InvalidOperationException.
            var resourceName = assembly.GetManifestResourceNames().Where(i => i.EndsWith(filename, StringComparison.OrdinalIgnoreCase)).First();
            // The caller owns the returned stream and must dispose it.
            return assembly.GetManifestResourceStream(resourceName);
        }
    }
}
