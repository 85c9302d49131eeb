using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Internal.Build.Common
{
    public static class FileUtil
    {
        /// <summary>
        /// For example, if "a.txt" exists this tries "a (1).txt", "a (2).txt" and so on until a
        /// name is free.
        /// </summary>
        public static string GetUniqueFilePath(string filepath)
        {
            if (!File.Exists(filepath))
                return filepath;

            string dir = Path.GetDirectoryName(filepath);
            string filename = Path.GetFileNameWithoutExtension(filepath);
            string ext = Path.GetExtension(filepath);
            int count = 1;
            // An existing " (n)" suffix is continued, so "a (3).txt" yields "a (3).txt" when that
            // is free, or "a (4).txt" and up. The match runs over the file name only, so the
            // directory is not included in group 1.
            Match match = Regex.Match(Path.GetFileName(filepath), @"(.+) \((\d+)\)\.\w+");
            if (match.Success)
            {
                filename = match.Groups[1].Value;
                // int.Parse throws on an overflowing count.
                count = int.Parse(match.Groups[2].Value);
            }

            do
            {
                filepath = Path.Combine(dir, string.Format("{0} ({1}){2}", filename, count, ext));
                count++;
            }
            while (File.Exists(filepath));

            return filepath;
        }

        /// <summary>
        /// A missing file yields an empty string rather than an exception.
        /// </summary>
        public static string GetFileString(string filePath)
        {
            string responseFileContents = string.Empty;
            //Make sure that the file actually exists
            if (File.Exists(filePath))
            {
                //Use a file stream to read the entire file contents into a memory string.
                using (FileStream responseFileStream = File.OpenRead(filePath))
                {
                    responseFileStream.Seek(0, SeekOrigin.Begin);
                    using (StreamReader responseFileReader = new StreamReader(responseFileStream))
                    {
                        responseFileContents = responseFileReader.ReadToEnd();
                    }
                }
            }
            return responseFileContents;
        }
        /// <summary>
        /// Checks the file to see if it is locked by another process.
        /// </summary>
        /// <param name="fileInfo">The file to check</param>
        public static bool IsFileLocked(FileInfo fileInfo)
        {
            // A missing file also counts as locked, because FileNotFound is not None.
            return GetFileAvailability(fileInfo) != FileAvailability.None;
        }

        public static bool IsFileReadable(FileInfo fileInfo)
        {
            FileAvailability status = GetFileAvailability(fileInfo);
            // A missing file is reported as not readable.
            return status == FileAvailability.Read || status == FileAvailability.None;
        }

        public static bool IsFileWriteable(FileInfo fileInfo)
        {
            // By default the read-only attribute is not checked. That file still fails the
            // ReadWrite open, so it shows as not writeable anyway.
            return IsFileWriteable(fileInfo, true);
        }
        public static bool IsFileWriteable(FileInfo fileInfo, bool ignoreFileReadOnlyAttribute)
        {
            if (!ignoreFileReadOnlyAttribute && HasReadOnlyAttribute(fileInfo)) return false;
            return GetFileAvailability(fileInfo) == FileAvailability.None;
        }

        public static bool HasReadOnlyAttribute(this FileInfo fileInfo)
        {
            return (fileInfo.Attributes & FileAttributes.ReadOnly) != 0;
        }

        /// <summary>
        /// The debugger steps over this method, so the expected exceptions from the trial opens
        /// don't break into the debugger.
        /// </summary>
        [DebuggerHidden]
        public static FileAvailability GetFileAvailability(FileInfo fileInfo)
        {
            if (fileInfo == null) throw new ArgumentNullException("fileInfo");
            // Refresh clears cached state so that Exists reflects the file at this moment.
            fileInfo.Refresh();

            if (!fileInfo.Exists)
            {
                //File doesn't exist so report most restrictive availability.
                return FileAvailability.FileNotFound;
            }
            else
            {
                //Default file availability = no read write lock on the file.
                FileAvailability availability = FileAvailability.None;

                //Try to open the file for read-write access.
                try
                {
                    // FileShare.None fails whenever any other handle is open, so every sharer
                    // counts as a lock.
                    using (fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    { }//Do nothing this will throw an IOException if the file is locked the file.
                }
                catch (UnauthorizedAccessException)
                {
                    //No read-write access to the file.
                    availability = FileAvailability.ReadWrite;
                }
                catch (IOException)
                {
                    //In use Because the file is being written to.
                    availability = FileAvailability.ReadWrite;
                }
                //Check to see if we have a read/write lock
                if (availability == FileAvailability.ReadWrite)
                {
                    //had the read/write lock, lets see if we have a Read-only lock
                    try
                    {
                        // This succeeds only when no other handle is open, so a Read result mostly
                        // means write access was denied, not that another process holds a lock.
                        using (fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.None))
                        {
                            //Did not have a read/write lock; change the availability to read only lock.
                            availability = FileAvailability.Read;
                        }
                    }
                    catch (UnauthorizedAccessException) { }//No read access either, so no change needed.
                    catch (IOException) { }//The file is locked further, so no change needed.
                }
                return availability;
            }
        }

        public static void WriteToFile(string filePath, bool overwrite, string value)
        {
            //Write the file if it doesn't exit or if they specified overwrite.
            if (Directory.Exists(Path.GetDirectoryName(filePath)) && !File.Exists(filePath) | overwrite)
            {
                // FileMode.Create truncates an existing file. StreamWriter with Encoding.UTF8
                // writes a byte-order mark.
                using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    using (StreamWriter responseWriter = new StreamWriter(fs, Encoding.UTF8))
                    {
                        responseWriter.Write(value);
                        responseWriter.Flush();
                    }
                }
            }
        }
    }
}
