/*
 * Wraps another stream and reports each read or write to a callback, passing every other Stream
 * member straight through to the wrapped stream. Each report carries the byte count of that single
 * call, not a running total, so a caller that wants overall progress must add the counts up.
 * Closing or disposing the wrapper also closes and disposes the wrapped stream.
 */
using System;
using System.IO;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Carries the byte count of one Read or Write call.
    /// </summary>
    public class StreamProgressInformation
    {
        public int BytesMoved { get; private set; }

        public StreamProgressInformation(
            int bytesMoved)
        {
            this.BytesMoved = bytesMoved;
        }
    }

    public class ProgressStream : Stream
    {
        private Stream _innerStream;
        private Action<StreamProgressInformation> _progressChanged;

        public override bool CanRead => this._innerStream.CanRead;
        public override bool CanSeek => this._innerStream.CanSeek;
        public override bool CanWrite => this._innerStream.CanWrite;
        public override void Flush() => this._innerStream.Flush();
        public override long Length => this._innerStream.Length;
        public override long Position
        {
            get => this._innerStream.Position;
            set => this._innerStream.Position = value;
        }

        public ProgressStream(
            Stream streamToReportOn,
            Action<StreamProgressInformation> progressChanged)
        {
            this._innerStream = streamToReportOn ?? throw new ArgumentNullException(nameof(streamToReportOn));
            this._progressChanged = progressChanged ?? throw new ArgumentNullException(nameof(progressChanged));
        }

        public override void SetLength(long value) => this._innerStream.SetLength(value);
        public override long Seek(long offset, SeekOrigin origin) => this._innerStream.Seek(offset, origin);

        /// <summary>
        /// Reports the number of bytes the inner stream actually returned, which can be less than
        /// count. For example, reading 10,000 bytes in 4,096-byte calls reports 4,096, 4,096, 1,808
        /// and then 0 at end of stream.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int bytesMoved = this._innerStream.Read(buffer, offset, count);
            this.OnBytesRead(bytesMoved);
            return bytesMoved;
        }

        /// <summary>
        /// Reports the requested count once the inner write returns. A write that throws reports
        /// nothing.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            this._innerStream.Write(buffer, offset, count);
            this.OnBytesWritten(count);
        }

        /// <summary>
        /// Closes the inner stream first. base.Close then runs Dispose(true), which disposes the
        /// inner stream and drops the reference to it.
        /// </summary>
        public override void Close()
        {
            this._innerStream?.Close();
            base.Close();
        }

        protected virtual void OnBytesRead(int bytesMoved) => this._progressChanged?.Invoke(new StreamProgressInformation(bytesMoved));
        protected virtual void OnBytesWritten(int bytesMoved) => this._progressChanged?.Invoke(new StreamProgressInformation(bytesMoved));

        /// <summary>
        /// Nulling the callback turns any later progress report into a no-op through the
        /// null-conditional invoke.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._innerStream?.Dispose();
                this._innerStream = null;

                this._progressChanged = null;
            }
        }
    }
}
