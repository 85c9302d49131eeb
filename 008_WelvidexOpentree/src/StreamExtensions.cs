/*
 * Extension methods that buffer, gzip-compress, gzip-decompress, Base64-encode, copy and save
 * streams. The buffering and gzip methods return new MemoryStreams positioned at 0, and the array
 * and string methods are built from those. The byte-array and Base64 methods build on
 * ConvertToMemoryStream, and decompression first reads the whole source into a byte array through
 * ReadFully. Most methods first rewind a seekable source to position 0 so they read all of its
 * content, except streams whose runtime type has the System.ServiceModel message-body name checked
 * in each method. The compress and decompress methods dispose the source they are given; the other
 * methods leave it open.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using Serilog;

namespace Welvidex.Opentree
{
    public static class StreamExtensions
    {
        #region private members

        /// <summary>
        /// Buffer size for file writes: 64 × 1024 = 65536 bytes, passed by SaveToFile and
        /// SaveToFileAsync.
        /// </summary>
        private const int FileChunkSize = 1024 * 64;
        /// <summary>
        /// Buffer size of 1024 bytes, used for in-memory copies and by the CopyTo and CopyToAsync
        /// overloads that take no chunk size.
        /// </summary>
        private const int MemoryChunkSize = 1024;

        #endregion

        #region public extension methods

        /// <summary>
        /// Convert the provided <see cref="Stream"/> into a <see cref="MemoryStream"/>.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static MemoryStream ConvertToMemoryStream(this Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // A seekable source is rewound so the copy starts at its first byte. A stream of the
            // named System.ServiceModel type stays at its current position even when it reports
            // CanSeek.
            if (source.CanSeek
                && source.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
            {
                source.Position = 0;
            }

            var memoryStream = new MemoryStream();
            // Stream's own instance CopyTo(Stream, int) takes precedence over the same-shaped
            // extension below, so this copies from the source's current position into the new,
            // empty stream.
            source.CopyTo(memoryStream, MemoryChunkSize);

            // Rewound so the caller reads the result from the start; the caller owns and disposes
            // it, and the source stays open at its end.
            memoryStream.Position = 0;

            return memoryStream;
        }

        /// <summary>
        /// Convert the provided <see cref="Stream"/> into a <see cref="MemoryStream"/> Asynchronously.
        /// Copy the stream into a memory stream Asynchronously.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static async Task<MemoryStream> ConvertToMemoryStreamAsync(this Stream source, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // Same rewind rule as the synchronous version.
            if (source.CanSeek
                && source.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
            {
                source.Position = 0;
            }

            var result = new MemoryStream();
            // Binds to Stream's own CopyToAsync(Stream, int, CancellationToken); if the token is
            // cancelled, the exception propagates and the partly filled result is never returned.
            await source.CopyToAsync(result, MemoryChunkSize, cancellationToken: cancellationToken);

            result.Position = 0;

            return result;
        }

        /// <summary>
        /// Compress the provided <see cref="Stream"/> and return results in a <see cref="MemoryStream"/>.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static MemoryStream CompressMemoryStream(this Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // Rewinding here means the whole source is compressed, not only the part after the
            // caller's position.
            if (source.CanSeek
                && source.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
            {
                source.Position = 0;
            }

            var memoryStreamResult = new MemoryStream();
            // leaveOpen keeps memoryStreamResult usable after the GZipStream is disposed.
            // Disposing the compressor writes out its buffered data and the gzip trailer, so the
            // result is complete only after this block ends. The second using disposes the
            // caller's source stream at the same point.
            using (var compressed = new GZipStream(memoryStreamResult, CompressionMode.Compress, leaveOpen: true))
            using (var memoryStream = source)
            {
                memoryStream.CopyTo(compressed);
            }
            // Reset only once the compressor has been disposed, when the full gzip output is in
            // the stream.
            memoryStreamResult.Position = 0;

            return memoryStreamResult;
        }

        /// <summary>
        /// Compress the provided <see cref="Stream"/> Asynchronously and return results in a <see cref="MemoryStream"/>.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static async Task<MemoryStream> CompressMemoryStreamAsync(this Stream source, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (source.CanSeek
                && source.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
            {
                source.Position = 0;
            }

            var memoryStreamResult = new MemoryStream();

            using (var compressed = new GZipStream(memoryStreamResult, CompressionMode.Compress, leaveOpen: true))
            using (var memoryStream = source)
            {
                // If the copy throws or is cancelled, the using blocks still dispose both the
                // compressor and the source.
                await memoryStream.CopyToAsync(compressed, cancellationToken: cancellationToken);
            }

            memoryStreamResult.Position = 0;

            return memoryStreamResult;
        }

        /// <summary>
        /// Decompress the provided <see cref="Stream"/> and return results in a <see cref="MemoryStream"/>.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static MemoryStream DecompressMemoryStream(this Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (source.CanSeek
                && source.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
            {
                source.Position = 0;
            }

            var memoryStreamResult = new MemoryStream();

            // The source is read from its current position into an array, so decompression works
            // on a separate copy. An empty source gives an empty array.
            byte[] data = ReadFully(source);

            // leaveOpen applies to the temporary MemoryStream over data, not to the source; the
            // second using still disposes the source once decompression ends. Input that is not
            // valid gzip makes the GZipStream throw, and no result is returned.
            using (var decompressed = new GZipStream(new MemoryStream(data), CompressionMode.Decompress, leaveOpen: true))
            using (var memoryStream = source)
            {
                decompressed.CopyTo(memoryStreamResult);
            }

            // Rewound so the decompressed bytes can be read from the start.
            memoryStreamResult.Position = 0;

            return memoryStreamResult;
        }

        /// <summary>
        /// Decompress the provided <see cref="Stream"/> and return results in a <see cref="MemoryStream"/>.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public async static Task<MemoryStream> DecompressMemoryStreamAsync(this Stream source, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (source.CanSeek
                && source.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
            {
                source.Position = 0;
            }

            var memoryStreamResult = new MemoryStream();

            // The whole compressed input is buffered before decompression begins; a cancellation
            // here stops the method before any GZipStream is created.
            byte[] data = await ReadFullyAsync(source, cancellationToken);

            using (var decompressed = new GZipStream(new MemoryStream(data), CompressionMode.Decompress, leaveOpen: true))
            using (var memoryStream = source)
            {
                await decompressed.CopyToAsync(memoryStreamResult, cancellationToken: cancellationToken);
            }

            memoryStreamResult.Position = 0;

            return memoryStreamResult;
        }

        #region compression

        private static byte[] ReadFully(Stream input)
        {
            // All remaining input is buffered in memory. The array from ToArray remains valid
            // after the MemoryStream is disposed.
            using (var ms = new MemoryStream())
            {
                input.CopyTo(ms);
                return ms.ToArray();
            }
        }

        private static async Task<byte[]> ReadFullyAsync(Stream input, CancellationToken cancellationToken)
        {
            // Disposed in the finally block whether the copy completes, fails or is cancelled;
            // ToArray runs before that, so the returned array is unaffected.
            var ms = new MemoryStream();

            try
            {
                await input.CopyToAsync(ms, cancellationToken: cancellationToken);
                return ms.ToArray();
            }
            finally
            {
                ms?.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Convert the provided <see cref="Stream"/> into a <see cref="byte"/> array.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static byte[] ConvertToByteArray(this Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // The intermediate stream is disposed once its bytes are in an array; the source
            // itself stays open.
            using (var memoryStream = source.ConvertToMemoryStream())
            {
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Convert the provided <see cref="Stream"/> into a <see cref="byte"/> array Asynchronously.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static async Task<byte[]> ConvertToByteArrayAsync(this Stream source, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            // Same path as the synchronous version, with the token passed into the copy.
            using (var memoryStream = await source.ConvertToMemoryStreamAsync(cancellationToken: cancellationToken))
            {
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Convert the provided <see cref="Stream"/> into a <see cref="string"/> using
        /// Base64 encoding.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string ConvertToBase64String(this Stream source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            var byteArray = source.ConvertToByteArray();

            // Every 3 bytes become 4 characters, with padding at the end: a 3-byte stream gives 4
            // characters and a 4-byte stream gives 8.
            return Convert.ToBase64String(byteArray);
        }

        /// <summary>
        /// Convert the provided <see cref="Stream"/> into a <see cref="string"/> using
        /// Base64 encoding Asynchronously.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static async Task<string> ConvertToBase64StringAsync(this Stream source, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            var byteArray = await source.ConvertToByteArrayAsync(cancellationToken: cancellationToken);

            return Convert.ToBase64String(byteArray);
        }

        /// <summary>
        /// Copy <see cref="Stream"/> using the provided chunkSize.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="chunkSize"></param>
        public static void CopyTo(this Stream source, Stream target, int chunkSize)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            // Both streams are reset to position 0, except streams of the named
            // System.ServiceModel type. The target is then overwritten from its start without
            // changing its length, so a target longer than the source keeps its trailing bytes.
            try
            {
                if (source.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
                {
                    source.Position = 0;
                }

                if (target.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
                {
                    target.Position = 0;
                }
            }
            catch (NotSupportedException)
            {
                // Setting Position on a non-seekable stream throws NotSupportedException. Because
                // both resets share one try, a failure on the source also skips the target reset,
                // and the copy then continues from the current positions.
                Log.Warning($"{nameof(StreamExtensions)}: CopyTo not supported by {source.GetType()}");
            }

            // chunkSize must be positive; one buffer of that size is reused for every read.
            var buffer = new byte[chunkSize];
            try
            {
                int bytesRead;
                // Read returns 0 only at the end of the source. Example: 2500 bytes with chunkSize
                // 1024 are read as 1024, 1024 and 452 bytes, and the fourth read returns 0, which
                // ends the loop.
                while ((bytesRead = source.Read(buffer, 0, chunkSize)) > 0)
                {
                    target.Write(buffer, 0, bytesRead);
                }
            }
            finally
            {
                // Flush runs even when a read or write throws, so bytes already written are pushed
                // to the target before the exception propagates.
                target.Flush();
            }
        }

        /// <summary>
        /// Copy <see cref="Stream"/> using the provided chunkSize.
        /// Asynchronously
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="chunkSize"></param>
        public static async Task CopyToAsync(this Stream source, Stream target, int chunkSize, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            try
            {
                if (source.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
                {
                    source.Position = 0;
                }

                if (target.GetType().FullName != "System.ServiceModel.Dispatcher.StreamFormatter+MessageBodyStream")
                {
                    target.Position = 0;
                }
            }
            catch (NotSupportedException)
            {
                Log.Warning($"{nameof(StreamExtensions)}: CopyTo not supported by {source.GetType()}");
            }

            var buffer = new byte[chunkSize];
            try
            {
                int bytesRead;
                // The token is checked after each read and before that chunk is written. ReadAsync
                // itself gets no token, so cancelling does not interrupt a read that is already
                // waiting.
                while ((bytesRead = await source.ReadAsync(buffer, 0, chunkSize)) > 0)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    await target.WriteAsync(buffer, 0, bytesRead, cancellationToken);
                }
            }
            finally
            {
                // FlushAsync gets the same token, so once it is cancelled the flush also throws
                // OperationCanceledException.
                await target.FlushAsync(cancellationToken);
            }
        }

        /// <summary>
        /// Copy <see cref="Stream"/> using the default chunk size.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        public static void CopyTo(this Stream source, Stream target)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            // Binds to Stream's own CopyTo(Stream, int), so unlike the chunked extension above, it
            // copies from the current positions without rewinding either stream.
            source.CopyTo(target, MemoryChunkSize);
        }

        /// <summary>
        /// Copy <see cref="Stream"/> using the default chunk asynchronously
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public static async Task CopyToAsync(this Stream source, Stream target, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }
            if (target == null)
            {
                throw new ArgumentNullException(nameof(target));
            }

            // Binds to Stream's own CopyToAsync(Stream, int, CancellationToken), so neither stream
            // is rewound before copying.
            await source.CopyToAsync(target, MemoryChunkSize, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Save the <see cref="Stream"/> to the provided file path.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="filePath"></param>
        public static void SaveToFile(this Stream source, string filePath)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // FileMode.Create replaces an existing file's contents or creates a new file, and
            // FileShare.None keeps other handles off the file until the block ends. The parent
            // folder must already exist.
            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Binds to Stream's own CopyTo(Stream, int), so the source is written from its
                // current position; a source already read to its end gives an empty file.
                source.CopyTo(fileStream, FileChunkSize);
                fileStream.Close();
            }
        }

        /// <summary>
        /// Save the <see cref="Stream"/> to the provided file path
        /// </summary>
        /// <param name="source"></param>
        /// <param name="filePath"></param>
        public static async Task SaveToFileAsync(this Stream source, string filePath, CancellationToken cancellationToken)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (string.IsNullOrEmpty(filePath))
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // Binds to Stream's own CopyToAsync, so the same current-position rule applies. If
                // the copy is cancelled, the exception propagates and the partly written file
                // stays on disk.
                await source.CopyToAsync(fileStream, FileChunkSize, cancellationToken: cancellationToken);
                fileStream.Close();
            }
        }

        #endregion
    }
}
