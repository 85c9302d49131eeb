/*
 * Uploads a local file to the remote file-transfer service under a ticket and reports percentage
 * progress. UploadUowInput holds the path, ticket id, progress callback, connection and token, and
 * leaves the path and ticket id settable after construction. UploadUow.Run resolves the service
 * address and identity. It then wraps the open file in a ProgressStream and hands it to a single
 * Upload call along with the file's name.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class UploadUowInput
    {
        /// <summary>
        /// Local path.
        /// </summary>
        public string LocalPath { get; set; }

        /// <summary>
        /// File transfer ticket.
        /// </summary>
        public Guid FileTransferTicketId { get; set; }

        /// <summary>
        /// Progress changed action.
        /// </summary>
        public Action<int> ProgressChanged { get; }

        /// <summary>
        /// Connection.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Cancellation token.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        public UploadUowInput(string localPath, Guid fileTransferTicketId, Action<int> progressChanged, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.FileTransferTicketId = fileTransferTicketId;
            this.LocalPath = localPath;
            this.ProgressChanged = progressChanged ?? throw new ArgumentNullException(nameof(progressChanged));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    [SuppressMessage(
    "Security",
    "CA3075:Insecure DTD processing in XML",
    Justification = "Does not process XML.")]
    internal class UploadUow : IUploadUow
    {
        private readonly IUploadUowAggregateService _ioc;
        private readonly UploadUowInput _input;

        public UploadUow(IUploadUowAggregateService ioc, UploadUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            using (var fileTransferApi = new FileTransferApi(await this._input.Connection.Directory().GetServiceAddress(FileTransferApi.WellKnownServiceName, CancellationToken.None), this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                // the progress stream over the local file helps track bytes uploaded/moved
                double totalBytesMoved = 0;
                // FileMode.Open throws if the file does not exist. FileShare.Read lets other
                // processes read the file, but not write it, while the upload runs.
                using (var readStream = new FileStream(_input.LocalPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var progressStream = new ProgressStream(readStream, p =>
                {
                    totalBytesMoved += p.BytesMoved;
                    // The percentage is taken against the local file length: 3 of 12 bytes gives
                    // 25. Math.Max keeps an empty file from dividing by zero.
                    _input.ProgressChanged?.Invoke(Convert.ToInt32((totalBytesMoved / Math.Max(readStream.Length, 1)) * 100.0));
                }))
                {
                    // Only the file name is sent, not its folder. The input token cancels the
                    // upload, while the earlier address lookup uses CancellationToken.None.
                    await fileTransferApi.Upload(_input.FileTransferTicketId, progressStream, Path.GetFileName(_input.LocalPath), _input.CancellationToken);
                }
            }
        }
    }
}
