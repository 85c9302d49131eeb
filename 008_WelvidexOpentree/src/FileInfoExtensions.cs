/*
 * Extension methods on FileInfo for attribute flags, appending text, hashing contents and probing
 * whether a file can be opened. GetFileAvailability is the probe: it refreshes the cached state,
 * tries a read-write open, then a read-only open, and maps the outcomes to FileAvailability;
 * IsFileReadable and IsFileWriteable only interpret that result.
 */
namespace Welvidex.Opentree
{
    using System;
    using System.IO;
    using System.Diagnostics;
    using System.Security.Cryptography;

    public static class FileInfoExtensions
    {
        /// <summary>
        /// The attribute helpers test, set or clear a single bit and leave the other attribute
        /// flags unchanged.
        /// </summary>
        public static bool GetArchiveAttribute(this FileInfo fileInfo)
        {
            return (fileInfo.Attributes & FileAttributes.Archive) != 0;
        }

        public static bool HasReadOnlyAttribute(this FileInfo fileInfo)
        {
            return (fileInfo.Attributes & FileAttributes.ReadOnly) != 0;
        }

        public static void SetArchiveAttribute(this FileInfo fileInfo, bool value)
        {
            if (value)
            {
                fileInfo.Attributes |= FileAttributes.Archive;
            }
            else
            {
                fileInfo.Attributes &= ~FileAttributes.Archive;
            }
        }

        public static void SetTemporaryAttribute(this FileInfo fileInfo, bool value)
        {
            if (value)
            {
                fileInfo.Attributes |= FileAttributes.Temporary;
            }
            else
            {
                fileInfo.Attributes &= ~FileAttributes.Temporary;
            }
        }

        public static void Append(this FileInfo fileInfo, string text)
        {
            if (fileInfo == null) throw new ArgumentNullException(nameof(fileInfo));

            // FileMode.Append creates the file when it is missing and writes at its end; the text
            // is followed by a line terminator.
            using (var fs = fileInfo.Open(FileMode.Append, FileAccess.Write, FileShare.None))
            using (var streamWriter = new StreamWriter(fs))
            {
                streamWriter.WriteLine(text);
                streamWriter.Flush();
            }
        }

        public static string GetSignature(this FileInfo fileInfo)
        {
            if (fileInfo == null) throw new ArgumentNullException(nameof(fileInfo));

            using (var fs = fileInfo.OpenRead())
            using (var md5 = MD5.Create())
            {
                // The 16-byte MD5 hash of the whole content is returned as a 24-character Base64
                // string.
                byte[] hash = md5.ComputeHash(fs);
                return Convert.ToBase64String(hash);
            }
        }

        public static bool IsFileReadable(this FileInfo fileInfo, FileShare share = FileShare.ReadWrite)
        {
            if (fileInfo == null) throw new ArgumentNullException(nameof(fileInfo));

            var availability = fileInfo.GetFileAvailability(share);

            // Read and None both allow reading; FileNotFound and ReadWrite do not.
            return availability == FileAvailability.Read || availability == FileAvailability.None;
        }

        public static bool IsFileWriteable(this FileInfo fileInfo, FileShare share = FileShare.ReadWrite)
        {
            if (fileInfo == null) throw new ArgumentNullException(nameof(fileInfo));

            // This overload passes true, so the read-only attribute is not checked up front.
            return fileInfo.IsFileWriteable(true, share);
        }

        public static bool IsFileWriteable(this FileInfo fileInfo, bool ignoreFileReadOnlyAttribute, FileShare share = FileShare.ReadWrite)
        {
            if (fileInfo == null) throw new ArgumentNullException(nameof(fileInfo));

            if (!ignoreFileReadOnlyAttribute && fileInfo.HasReadOnlyAttribute())
                return false;

            // Writeable means the read-write probe succeeded.
            return fileInfo.GetFileAvailability(share) == FileAvailability.None;
        }

        [DebuggerStepThrough]
        public static FileAvailability GetFileAvailability(this FileInfo fileInfo, FileShare share = FileShare.ReadWrite)
        {
            if (fileInfo == null) throw new ArgumentNullException(nameof(fileInfo));

            // Refresh is needed because FileInfo caches Exists and attributes from an earlier
            // query.
            fileInfo.Refresh();

            if (!fileInfo.Exists) return FileAvailability.FileNotFound;

            var result = FileAvailability.None;

            try
            {
                // FileMode.Open never creates the file; share states which access other handles
                // may hold, so a handle held elsewhere without compatible sharing raises
                // IOException. The handle is closed at once.
                using (fileInfo.Open(FileMode.Open, FileAccess.ReadWrite, share))
                    ;
            }
            catch (UnauthorizedAccessException)
            {
                result = FileAvailability.ReadWrite;
            }
            catch (IOException)
            {
                // A file deleted after the existence check also lands here, as
                // FileNotFoundException is an IOException.
                result = FileAvailability.ReadWrite;
            }

            // Falls back to a read-only probe. An UnauthorizedAccessException here leaves the
            // result at ReadWrite.
            if (result == FileAvailability.ReadWrite)
            {
                try
                {
                    using (fileInfo.Open(FileMode.Open, FileAccess.Read, share))
                    {
                        result = FileAvailability.Read;
                    }
                }
                catch (UnauthorizedAccessException)
                {
                }
                catch (IOException)
                {
                }
            }

            return result;
        }
    }
}
