namespace Welvidex.Opentree.Desktop.Core
{
    using System.Globalization;
    using System.IO;
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;
    using Serilog;

    /// <summary>.</summary>
    public static class PathHelper
    {
        /// <summary>Retrieve the "Safe" filename.</summary>
        /// <param name="fileName">The filename to convert.</param>
        /// <param name="replacement">The value used to replace invlaid file name characters. Defaults to '_'.</param>
        /// <returns>Safe and valid filename.</returns>
        /// <remarks>http://stackoverflow.com/questions/309485/c-sharp-sanitize-file-name.</remarks>
        public static string GetSafeFilename(string fileName, string replacement = "_")
        {
            // Both invalid file name and invalid path characters are replaced; the set comes from
            // the current platform.
            string invalidFileNameChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());

            // Escaped so characters such as backslash and brackets stay literal inside the
            // character class. Each invalid character becomes one copy of replacement.
            Regex r = new Regex($"[{Regex.Escape(invalidFileNameChars)}]");
            return r.Replace(fileName, replacement);
        }

        /// <summary>Retrieve the "Safe" filename.</summary>
        /// <param name="date">Date to create safe file name.</param>
        /// <param name="replacement">The value used to replace invlaid file name characters. Defaults to '_'.</param>
        /// <returns>Safe and valid filename in the ISO 8601 format.</returns>
        public static string GetSafeFilename(DateTime date, char replacement = '_')
        {
            return GetSafeFilename(date, CultureInfo.InvariantCulture, replacement);
        }

        /// <summary>Retrieve the "Safe" filename.</summary>
        /// <param name="date">The filename to convert.</param>
        /// <param name="cultureInfo">Culture information to base date format upon.</param>
        /// <param name="replacement">The value used to replace invlaid file name characters. Defaults to '_'.</param>
        /// <returns>Safe and valid filename in the ISO 8601 format.</returns>
        public static string GetSafeFilename(DateTime date, CultureInfo cultureInfo, char replacement = '_')
        {
            // The "s" pattern yyyy-MM-ddTHH:mm:ss becomes yyyy_MM_dd_HH_mm_ss, which sorts by time
            // and holds no colons.
            return date.
                ToString("s", cultureInfo).
                Replace('T', replacement).
                Replace(':', replacement).
                Replace('-', replacement);
        }

        /// <summary>Gets the filename from uri.</summary>
        /// <param name="uriValue">The uri.</param>
        /// <returns>The file name of the uri.</returns>
        public static string GetFilenameFromUri(Uri uriValue)
        {
            // Only the path part is used, so the query and fragment never reach the file name.
            return Path.GetFileName(uriValue.GetComponents(UriComponents.Path, UriFormat.SafeUnescaped));
        }

        /// <summary>Determines whether the specified location is a file or folder.</summary>
        /// <param name="path">Full path.</param>
        /// <returns><c>true</c> if specified location is a folder for a file; otherwise <c>false</c>.</returns>
        public static bool IsAFolder(string path)
        {
            // Checks on disk win over the text heuristics below; these only apply when nothing
            // exists at the path.
            if (File.Exists(path))
            {
                return false;
            }

            if (Directory.Exists(path))
            {
                return true;
            }

            // Otherwise must resort to examining path if a trailing slash exists.
            if (path.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) ||
                path.EndsWith(Path.AltDirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                return true;
            }

            // A missing path with no trailing separator counts as a folder only when it has no
            // extension, so "notes" is a folder and "notes.txt" is a file.
            return !Path.HasExtension(path);
        }

        /// <summary>Gets the folder name for the <c>path</c> for the specified level.</summary>
        /// <param name="path">The path to acquire folder information from.</param>
        /// <param name="levels">The number of levels above the <c>path</c> to determine the file for; level 0 equals <c>path</c> file.</param>
        /// <returns>The filename from the required file.</returns>
        public static string GetFolderName(string path, int levels)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return string.Empty;
            }

            // Levels of zero or less use the path itself. If climbing runs past the root, the
            // original path is returned.
            string dir = levels > 0 ? GetParent(path, levels) : path;
            if (string.IsNullOrWhiteSpace(dir))
            {
                return path;
            }

            var dirs = new string[] { dir };
            // Backslash is checked first, so a path with both separators is split on backslash
            // only. A trailing separator leaves an empty last segment.
            if (dir.Contains("\\"))
            {
                dirs = dir.Split(new char[] { '\\' });
            }
            else if (dir.Contains("/"))
            {
                dirs = dir.Split(new char[] { '/' });
            }

            // Example: @"C:\a\b\c.txt" with levels 1 climbs to @"C:\a\b" and returns "b".
            return !dirs.Any() ? string.Empty : dirs[dirs.Length - 1];
        }

        /// <summary>Get the parent folder from path and number of levels to go up.</summary>
        /// <param name="path">The path to acquire folder information from.</param>
        /// <param name="levels">The number of levels above the <c>path</c> to determine the file for; level 0 equals <c>path</c> file.</param>
        /// <returns>The specified path from the leveling up required.</returns>
        public static string GetParent(string path, int levels = 1)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentNullException(nameof(path));
            }

            if (levels < 0)
            {
                throw new InvalidOperationException("Invalid level value");
            }

            // Strip off trailing slash from path if exists otherwise first GetDirectoryName will get last argment in path.
            string directoryPath = path.TrimEnd(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            // Each pass takes one directory level off and stops early at null or empty, so levels
            // beyond the depth return null or empty. Example: @"C:\a\b\" with levels 1 gives
            // @"C:\a".
            for (var i = levels; !string.IsNullOrWhiteSpace(directoryPath) && i > 0; i--, directoryPath = Path.GetDirectoryName(directoryPath))
            {
            }

            return directoryPath;
        }

        /// <summary>Combines a sequences of parts to create a full path string.</summary>
        /// <param name="pathParts">List of parts to make up a path.</param>
        /// <returns>The combined path.</returns>
        /// <remarks>The ability to create a path from a list of 1 to many parts makes this method slower than using directory concatenation.</remarks>
        public static string CombinePath(params object[] pathParts)
        {
            if (pathParts == null)
            {
                throw new ArgumentNullException(nameof(pathParts));
            }

            string path = string.Empty;
            foreach (var part in pathParts)
            {
                // A null element throws here. Any part that is rooted restarts the path, as
                // Path.Combine does.
                var pathPart = part.ToString();
                // Environment variables are expanded in each part before combining.
                path = Path.Combine(path, Environment.ExpandEnvironmentVariables(pathPart));
            }

            return path;
        }

        /// <summary>Determines whether the specified path ends with a directory separator.</summary>
        /// <param name="path">The path to test.</param>
        /// <returns><c>true</c> if the specified path ends with a directory separator; otherwise, <c>false</c>.</returns>
        public static bool EndsWithDirectorySeparator(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            return path.Trim().EndsWith(Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase) ||
                path.EndsWith(Path.AltDirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Ensures a path ends with a slash.</summary>
        /// <param name="path">The path to be updated.</param>
        /// <returns>An updated path if it does not end in a slash.</returns>
        public static string EnsureTrailingSlash(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return path;
            }

            // The result is trimmed as well as terminated.
            path = path.Trim();
            if (!EndsWithDirectorySeparator(path))
            {
                // Use the alternative separator if the path already contains one
                path += (path.Contains(Path.AltDirectorySeparatorChar) ? Path.AltDirectorySeparatorChar : Path.DirectorySeparatorChar).ToString();
            }

            return path;
        }

        /// <summary>Strips the directory separators from the end of the path.</summary>
        /// <param name="path">The path to trim.</param>
        /// <returns>The path with no trailing directory separators.</returns>
        public static string TrimDirectorySeparators(string path)
        {
            // Removes every trailing separator, so "a//" becomes "a". Null input throws.
            return path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        /// <summary>Determines whether the specified paths are equal not taking into account trailing directory separators.</summary>
        /// <param name="path1">The first path.</param>
        /// <param name="path2">The second path.</param>
        /// <returns><c>true</c> if the paths are equal.</returns>
        public static bool AreEqual(string path1, string path2)
        {
            // Relative paths are resolved against the current directory, and the comparison
            // ignores case on every platform.
            return string.Equals(TrimDirectorySeparators(Path.GetFullPath(path1)),
                TrimDirectorySeparators(Path.GetFullPath(path2)), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Gets the universal path.</summary>
        /// <param name="documentLocalPath">The document local path.</param>
        /// <returns>The document universal path.</returns>
        public static string GetUniversalPath(string documentLocalPath)
        {
            // This will /always/ give you the real root as long as the call has access to see your full path.
            // This becomes important if you are using subst commands, virtual drivers, among other things.
            var documentRootPath = Path.GetPathRoot(documentLocalPath);
            // UNC paths are already universal and are returned unchanged.
            if (!documentRootPath.StartsWith(@"\\", StringComparison.Ordinal))
            {
                // Need to ensure that any network drives are linked back to a proper machine, not a network stamped drive.
                var rootPathInfo = new System.IO.DriveInfo(documentRootPath);
                var rootPathType = rootPathInfo.DriveType;
                if (rootPathType == DriveType.Network)
                {
                    // When no UNC form can be found, the local path is kept.
                    documentLocalPath = PathHelper.LocalToUnc(documentLocalPath) ?? documentLocalPath;
                }
            }

            return documentLocalPath;
        }

        /// <summary>Get a local UNC path from local path.</summary>
        /// <param name="localPath">The local path.</param>
        /// <param name="maxLen">Maximum length to use in marshaling. Defaults to maximum allowed path length in long notation.</param>
        /// <returns>Returns a UNC path or null.</returns>
        public static string LocalToUnc(string localPath, int maxLen = short.MaxValue)
        {
            IntPtr ptr;
            try
            {
                // maxLen is in bytes and is passed by ref, so the native call may change it.
                ptr = Marshal.AllocHGlobal(maxLen);
            }
            catch (OutOfMemoryException)
            {
                Log.Warning("LocalToUnc: Oit of memory");
                return null;
            }

            try
            {
                // Level 1 asks for a UNIVERSAL_NAME_INFO result; any non-zero status means no UNC
                // form and gives null.
                int status = PathSafeNativeMethods.WNetGetUniversalNameA(localPath, 1, ptr, ref maxLen);
                if (status != 0)
                {
                    return null;
                }

                // The buffer starts with a pointer to the string held in the same buffer, so the
                // string must be read before the buffer is freed below.
                return Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(ptr));
            }
            catch (Exception ex)
            {
                Log.Warning("LocalToUnc: Failed to translate local to unc");
                Log.Error(ex.ToString());
                return null;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
