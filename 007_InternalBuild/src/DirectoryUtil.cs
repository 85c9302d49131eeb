/*
 * File-system helpers for build steps: gathering files for several search patterns without
 * duplicates, copying a directory tree recursively, clearing a folder's read-only flag, creating
 * the folders a file path needs, and turning two absolute paths into a relative one. Both Copy
 * overloads that take strings wrap them in DirectoryInfo objects and funnel into the DirectoryInfo
 * pair overload, which recurses once per subfolder. CabinetTempPath only builds a path under the
 * system temp path and does not create the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;

namespace Internal.Build
{
    public static class DirectoryUtil
    {
        public static IList<FileInfo> GetFiles(string[] searchPatterns, DirectoryInfo directoryInfo, SearchOption searchOption)
        {
            if (searchPatterns == null) throw new ArgumentNullException("searchPatterns");
            if (directoryInfo == null) throw new ArgumentNullException("directoryInfo");
            IList<FileInfo> filesFound = new List<FileInfo>();
            // Patterns run in the order given and each file is kept at its first appearance, so
            // the list follows pattern order; an empty pattern array gives an empty list.
            foreach (string pattern in searchPatterns)
            {
                // Throws DirectoryNotFoundException when the directory is missing.
                FileInfo[] files = directoryInfo.GetFiles(pattern, searchOption);
                foreach (FileInfo file in files)
                {
                    // FileInfo does not override Equals, so this check compares full paths so that
                    // overlapping patterns do not produce duplicate paths.
                    if (!filesFound.Any(f => string.Equals(f.FullName, file.FullName, StringComparison.Ordinal))) filesFound.Add(file);
                }
            }
            return filesFound;
        }

        /// <summary>
        /// Return the directory path
        /// </summary>
        public static string CabinetTempPath
        {
            get
            {
                return Path.Combine(Path.GetTempPath(), "Cabinet_TempFiles");
            }
        }

        public static DirectoryInfo Copy(string sourceDirectory, string targetDirectory)
        {
            DirectoryInfo source = new DirectoryInfo(sourceDirectory);
            DirectoryInfo target = new DirectoryInfo(targetDirectory);
            Copy(source, target);
            return target;
        }

        public static DirectoryInfo Copy(DirectoryInfo sourceDirectoryInfo, string targetDirectory)
        {
            DirectoryInfo target = new DirectoryInfo(targetDirectory);
            Copy(sourceDirectoryInfo, target);
            return target;
        }

        public static void Copy(DirectoryInfo sourceDirectoryInfo, DirectoryInfo targetDirectoryInfo)
        {
            // CreateDirectory also makes any missing parents, so copying into a new nested path
            // works.
            if (!Directory.Exists(targetDirectoryInfo.FullName)) Directory.CreateDirectory(targetDirectoryInfo.FullName);
            string targetPathString = targetDirectoryInfo.ToString();
            foreach (FileInfo fi in sourceDirectoryInfo.GetFiles())
            {
                // Overwrites files that already exist in the target, then copies the source's
                // creation and last-write times onto each copy.
                FileInfo createdFile =  fi.CopyTo(Path.Combine(targetPathString, fi.Name), true);
                createdFile.CreationTime = fi.CreationTime;
                createdFile.LastWriteTime = fi.LastWriteTime;
            }
            // Only subfolders receive the source's access rules, attributes and times; the
            // top-level target keeps its own.
            foreach (DirectoryInfo diSourceSubDir in sourceDirectoryInfo.GetDirectories())
            {
                DirectoryInfo nextTargetSubDir = targetDirectoryInfo.CreateSubdirectory(diSourceSubDir.Name);
                // The recursive copy runs before the times are set, because writing files into the
                // folder would change its last-write time again.
                Copy(diSourceSubDir, nextTargetSubDir);
                nextTargetSubDir.SetAccessControl(diSourceSubDir.GetAccessControl());
                nextTargetSubDir.Attributes = diSourceSubDir.Attributes;
                nextTargetSubDir.CreationTime = diSourceSubDir.CreationTime;
                nextTargetSubDir.LastWriteTime = diSourceSubDir.LastWriteTime;
            }
        }
        public static void RemoveReadOnlyAttribute(string folderPath)
        {
            try
            {
                // A missing folder raises DirectoryNotFoundException; the catch only rethrows, so
                // the exception reaches the caller with its stack intact.
                if (!Directory.Exists(folderPath))
                {
                    throw new DirectoryNotFoundException("The folder " + folderPath +
                                                         " was not found, please check the path is correct.");
                }

                var dirInfo = new DirectoryInfo(folderPath);

                // Check whether the folder is read only
                if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    //Remove the READONLY flag with an AND operation using the bit complement.
                    dirInfo.Attributes &= ~FileAttributes.ReadOnly;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates directories to reach the end of the file path.
        /// </summary>
        /// <param name="path">C:\path\is\being\created\file.txt</param>
        public static void CreatePath(string path)
        {
            // Recurses up to an existing ancestor, then creates each level on the way back. The
            // last path segment is the file, so "C:\a\file.txt" creates only the folder C:\a.
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
            string directory = Path.GetDirectoryName(path);
            if (!Directory.Exists(directory))
            {
                CreatePath(directory);
                // The recursive call has already created every parent, so only this level is left
                // to create.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
            else
            {
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
            }
        }

        public static string MakeRelativePath(string fromPath, string toPath, bool dontEscape)
        {
            if (string.IsNullOrEmpty(fromPath)) throw new ArgumentNullException("fromPath");
            if (string.IsNullOrEmpty(toPath)) throw new ArgumentNullException("toPath");

            // Both paths must be absolute, because new Uri throws UriFormatException on a relative
            // path; a folder path needs a trailing separator, or its last segment is dropped, so
            // from C:\a\b to C:\a\b\c.txt gives b/c.txt.
            var fromUri = new Uri(fromPath);
            var toUri = new Uri(toPath);

            var relativeUri = fromUri.MakeRelativeUri(toUri);

            // The result uses forward slashes; UnescapeDataString turns escapes such as %20 back
            // into spaces.
            if (dontEscape)
            {
                return Uri.UnescapeDataString(relativeUri.ToString());
            }
            else
            {
                return relativeUri.ToString();
            }
        }
    }
}
