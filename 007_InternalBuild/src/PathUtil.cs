using System;
using System.IO;
namespace Internal.Build
{
    public static class PathUtil
    {
        /// <summary>
        /// Return the actual folder from the path, up to {levels} levels up.
        /// Example: C:\Some\Project\file.txt will return "Some" on level 2.
        /// </summary>
        /// <param name="path">File Path</param>
        /// <param name="levels">The number of levels to go up from the end of the 'path'</param>
        /// <returns>The Folder Name based on the level as an index</returns>
        public static string GetFolderName(string path, int levels)
        {
            // With levels 0 the path is not trimmed, so a trailing separator makes the result an
            // empty string.
            string levelUpFolder = levels > 0 ? GetParent(path, levels) : path;
            string[] foldersInPath = new string[] { levelUpFolder };
            if (levelUpFolder.Contains("\\"))
            {
                foldersInPath = levelUpFolder.Split(new char[] { '\\' });
            }
            else if (levelUpFolder.Contains("/"))
            {
                foldersInPath = levelUpFolder.Split(new char[] { '/' });
            }
            // Split always returns at least one element, and a path with no separator gives its
            // own name.
            if (foldersInPath.Length == 0) return string.Empty;

            return foldersInPath[foldersInPath.Length - 1];
        }

        public static string GetParent(string path, int levels)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
            if (levels < 0) throw new InvalidOperationException("Invalid level value");
            // Separators are trimmed from both ends so that a trailing slash does not use up a
            // level.
            string parentPath = path.Trim(new char[] {'\\', '/'});
            // For example "C:\Some\Project\file.txt" with 2 levels gives "C:\Some". It stops early
            // and returns null or empty once the root has been passed.
            for (int level = levels; !string.IsNullOrEmpty(parentPath) && level > 0; parentPath = Path.GetDirectoryName(parentPath))
            {
                level--;
            }
            return parentPath;
        }

        public static string Combine(params string[] pathParts)
        {
            string fullPath = string.Empty;
            foreach (string part in pathParts)
            {
                // An absolute part resets the result, so Combine("a", "C:\b") yields "C:\b".
                fullPath = Path.Combine(fullPath, part);
            }
            return fullPath;
        }
    }
}
