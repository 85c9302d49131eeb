/*
 * Path and file-name helpers built on System.IO: they sanitize names, walk up and split paths,
 * combine parts with environment-variable expansion, compare paths, and map a path on a network
 * drive to its UNC form. GetFolderName uses GetParent to move up levels, and GetUniversalPath
 * calls LocalToUnc, which calls the native function declared in PathSafeNativeMethods and returns
 * null on any failure so the caller keeps the local path.
 */
namespace Welvidex.Opentree.Core
{
    using System.IO;
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Runtime.InteropServices;
    using System.Security;

    public static class PathHelper
    {
        /// <summary>
        /// Default byte size of the unmanaged buffer that LocalToUnc allocates.
        /// </summary>
        private const int UniversalNameStartBuffer = 32767;

        public static string GetSafeFilename(string fileName, string replacement = "_")
        {
            // Every invalid file-name or path character becomes a member of one regex character
            // class; on Windows "a:b?.txt" becomes "a_b_.txt". The invalid sets are
            // platform-specific.
            var invalid = new string(Path.GetInvalidFileNameChars()) + (new string(Path.GetInvalidPathChars()));
            var r = new Regex("[" + Regex.Escape(invalid) + "]");
            return r.Replace(fileName, replacement);
        }

        public static string GetSafeFilename(DateTime date, char replacement = '_')
        {
            return GetSafeFilename(date, CultureInfo.InvariantCulture, replacement);
        }

        public static string GetSafeFilename(DateTime date, CultureInfo cultureInfo, char replacement = '_')
        {
            // The sortable "s" pattern yyyy-MM-ddTHH:mm:ss becomes yyyy_MM_dd_HH_mm_ss with the
            // default replacement.
            return date.ToString("s", cultureInfo)
                .Replace('T', replacement)
                .Replace(':', replacement)
                .Replace('-', replacement);
        }

        public static string GetFilenameFromUri(Uri uriValue)
        {
            // Only the URI's path component is used, so a path /a/report.txt gives report.txt.
            return Path.GetFileName(uriValue.GetComponents(UriComponents.Path, UriFormat.SafeUnescaped));
        }

        public static bool IsAFolder(string path)
        {
            if (File.Exists(path))
                return false;

            if (Directory.Exists(path))
                return true;

            // For a path that does not exist, a trailing separator or a missing extension marks a
            // folder: "logs" counts as one, "logs.txt" does not.
            return path.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) ||
                   path.EndsWith(Path.AltDirectorySeparatorChar.ToString(), StringComparison.Ordinal) ||
                   !Path.HasExtension(path);
        }

        /// <summary>
        /// Returns the last segment after moving up the given number of levels. A path with no
        /// separator gives the path itself.
        /// </summary>
        public static string GetFolderName(string path, int levels)
        {
            if (string.IsNullOrWhiteSpace(path)) return string.Empty;

            // Get the parent first
            var strPath = (levels > 0) ? GetParent(path, levels) : path;
            // GetParent gives null or blank when the levels climb past the root, and the original
            // path is then returned unchanged.
            if (string.IsNullOrWhiteSpace(strPath)) return path;

            var directories = new string[] { strPath };
            // Backslash is tried first, so a path mixing both separators is split on backslashes
            // only; on Windows C:\a\b\c with levels 1 gives b.
            if (strPath.Contains("\\"))
            {
                directories = strPath.Split('\\');
            }
            else if (strPath.Contains("/"))
            {
                directories = strPath.Split('/');
            }

            return directories.Any() ? directories[directories.Length - 1] : string.Empty;
        }

        public static string GetParent(string path, int levels = 1)
        {
            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentNullException(nameof(path));

            if (levels < 0) throw new InvalidOperationException("Invalid level value");

            // Trailing separators are removed first so that "/a/b/" climbs from /a/b instead of
            // treating the empty last segment as a level.
            var result = path.TrimEnd(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

            // Each pass moves up one level with Path.GetDirectoryName until the levels run out or
            // the result becomes null or blank; on Unix "/a/b/c" with levels 2 gives "/a", and
            // levels 0 returns the trimmed path.
            for (int i = levels; !string.IsNullOrWhiteSpace(result) && (i > 0); i--, result = Path.GetDirectoryName(result))
            {
                ;
            }

            return result;
        }

        public static string CombinePath(params object[] pathParts)
        {
            if (pathParts == null) throw new ArgumentNullException(nameof(pathParts));

            string result = string.Empty;

            foreach (object o in pathParts)
            {
                var current = o.ToString();
                // Parts are converted with ToString, so a null element throws; %NAME% references
                // are expanded, and a rooted later part makes Path.Combine discard everything
                // before it.
                result = Path.Combine(result, Environment.ExpandEnvironmentVariables(current));
            }

            return result;
        }

        public static bool EndsWithDirectorySeparator(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return false;

            return path.Trim().EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase)
                || path.EndsWith(Path.AltDirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public static string EnsureTrailingSlash(string path)
        {
            if (string.IsNullOrWhiteSpace(path)) return path;

            path = path.Trim();

            if (!(EndsWithDirectorySeparator(path)))
                path += (path.Contains(Path.AltDirectorySeparatorChar)) ? Path.AltDirectorySeparatorChar.ToString() : Path.DirectorySeparatorChar.ToString();

            return path;
        }

        public static string TrimDirectorySeparators(string path)
        {
            return path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        public static bool AreEqual(string path1, string path2)
        {
            // Both paths are made absolute and stripped of trailing separators before a
            // case-insensitive comparison, so C:\Data\ and c:\data match.
            return string.Equals(PathHelper.TrimDirectorySeparators(Path.GetFullPath(path1)), PathHelper.TrimDirectorySeparators(Path.GetFullPath(path2)), StringComparison.OrdinalIgnoreCase);
        }


        public static string GetUniversalPath(string documentLocalPath)
        {
            var pathRoot = Path.GetPathRoot(documentLocalPath);
            // A root starting with two backslashes is already UNC and is returned as given; only a
            // drive of type Network is looked up.
            if (!pathRoot.StartsWith("\\\\"))
            {
                var drive = new DriveInfo(pathRoot);
                var type = drive.DriveType;
                switch (type)
                {
                    case DriveType.Network:
                        documentLocalPath = LocalToUnc(documentLocalPath) ?? documentLocalPath;
                        break;
                }
            }
            return documentLocalPath;
        }

        public static string LocalToUnc(string localPath, int maxLen = UniversalNameStartBuffer)
        {
            IntPtr lpBuff;
            try
            {
                lpBuff = Marshal.AllocHGlobal(maxLen);
            }
            catch (OutOfMemoryException)
            {
                return null;
            }

            try
            {

                // Info level 1 makes the native call write a structure whose first field points to
                // the universal name, which is why a pointer is read from the start of the buffer
                // below; a nonzero return means failure.
                var tmp = PathSafeNativeMethods.WNetGetUniversalNameA(localPath, 1, lpBuff, ref maxLen);

                if (tmp != 0)
                    return null;

                return Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(lpBuff));
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                Marshal.FreeHGlobal(lpBuff);
            }
        }
    }

    [SuppressUnmanagedCodeSecurity()]
    internal static class PathSafeNativeMethods
    {
        [DllImport("mpr.dll")]
        internal static extern int WNetGetUniversalNameA(string lpLocalPath, int dwInfoLevel, IntPtr lpBuffer, ref int lpBufferSize);
    }
}
