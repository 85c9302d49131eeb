/*
 * Extracts zip archives embedded as manifest resources in an assembly into folders on disk,
 * logging each step through Serilog. ExtractPackages finds every resource ending in .webpackage
 * and calls ExtractPackage for each one with its own subfolder. ExtractPackage can delete the
 * destination first, then reads the resource as a zip using code page 437 for entry names and
 * extracts all entries. Failures are logged and rethrown at both levels.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Ionic.Zip;
using Serilog;

namespace Welvidex.Opentree.WebApi
{
    public static class WebPackageExtensions
    {
        /// <summary>
        /// Registers the code-page provider once, before either method runs. Without it
        /// Encoding.GetEncoding(437) fails on runtimes that ship only the core encodings.
        /// </summary>
        static WebPackageExtensions()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Extract a single package from the source assembly
        /// </summary>
        /// <param name="sourceAssembly">Source assembly</param>
        /// <param name="packageName">Package file</param>
        /// <param name="unwrapTo">Destination folder</param>
        /// <param name="clean">Clean destination folder</param>
        public static void ExtractPackage(this Assembly sourceAssembly, string packageName, string unwrapTo, bool clean = true)
        {
            try
            {
                Log.Debug(
                    "WebPackageExtensions:Extracting for web package " + packageName + " from " + sourceAssembly.FullName + " to " + unwrapTo);

                // Deletes the whole destination tree recursively, so files not in the package are
                // lost. With clean false the existing folder is kept.
                if (clean && Directory.Exists(unwrapTo))
                {
                    Log.Warning(
                        "WebPackageExtensions: " + unwrapTo + " already exists, cleaning..");
                    Directory.Delete(unwrapTo, true);
                }

                // Picks the first resource whose name ends with packageName, ignoring case. A null
                // packageName matches every resource, and no match makes First throw.
                string resource = sourceAssembly.GetManifestResourceNames()
                    .Where(n => n.EndsWith(packageName ?? "", StringComparison.OrdinalIgnoreCase)).First();

                using (Stream stream = sourceAssembly.GetManifestResourceStream(resource))
                {
                    using (ZipFile zipFile = ZipFile.Read(stream, new ReadOptions { Encoding = Encoding.GetEncoding(437) }))
                    {
                        Log.Information(
                            "WebPackageExtensions: Extracting '" + packageName + "' to '" + unwrapTo + "'");
                        zipFile.ExtractAll(unwrapTo);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning("WebPackageExtensions: ExtractPackage failed");
                Log.Error(ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Extract all web content packages embedded in a source assembly
        /// </summary>
        /// <param name="sourceAssembly">Source assembly</param>
        /// <param name="unwrapTo">Destination folder</param>
        /// <param name="clean">Clean destination folder</param>
        public static void ExtractPackages(this Assembly sourceAssembly, string unwrapTo, bool clean = true)
        {
            try
            {
                Log.Debug("WebPackageExtensions:Extracting web packages from " + sourceAssembly.FullName + " to " + unwrapTo);

                var resources = sourceAssembly.GetManifestResourceNames().Where(n => n.EndsWith(".webpackage", StringComparison.OrdinalIgnoreCase)).ToList();

                foreach (string resource in resources)
                {
                    // Each package goes to a subfolder named after the resource minus its last
                    // extension, so A.site.webpackage goes to unwrapTo/A.site. A failure ends the
                    // loop and leaves earlier packages extracted.
                    ExtractPackage(sourceAssembly, resource, Path.Combine(unwrapTo, Path.GetFileNameWithoutExtension(resource)), clean);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("WebPackageExtensions: ExtractPackages failed");
                Log.Error(ex.ToString());
                throw;
            }
        }
    }
}
