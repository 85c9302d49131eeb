/*
 * Downloads a ticket's file from the remote file-transfer service to a local path and reports
 * percentage progress. DownloadUowInput requires a non-blank path, a non-empty ticket id, a
 * progress callback and a connection. DownloadUow.Run resolves the service, makes sure the target
 * folder exists, then runs the whole download inside a Polly retry policy that repeats it while
 * the server reports the file as locked. Each attempt rewrites the local file from the start. Once
 * the copy ends, it stamps the file with the server's times and attributes and leaves it
 * read-only.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.WebApi;
using Polly;
using Polly.Retry;

namespace Welvidex.Opentree.Desktop
{
    public class DownloadUowInput
    {
        /// <summary>
        /// Local path.
        /// </summary>
        public string LocalPath { get; }

        /// <summary>
        /// File transfer ticket.
        /// </summary>
        public Guid FileTransferTicketId { get; }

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

        public DownloadUowInput(string localPath, Guid fileTransferTicketId, Action<int> progressChanged, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (String.IsNullOrWhiteSpace(localPath))
                throw new ArgumentNullException(nameof(localPath));

            if (fileTransferTicketId == Guid.Empty)
                throw new ArgumentNullException(nameof(fileTransferTicketId));

            this.LocalPath = localPath;
            this.FileTransferTicketId = fileTransferTicketId;
            this.ProgressChanged = progressChanged ?? throw new ArgumentNullException(nameof(progressChanged));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class DownloadUow : IDownloadUow
    {
        private readonly IDownloadUowAggregateService _ioc;
        private readonly DownloadUowInput _input;        

        public DownloadUow(IDownloadUowAggregateService ioc, DownloadUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));            
        }        

        public async Task Run()
        {
            using (var fileTransferApi = new FileTransferApi(await this._input.Connection.Directory().GetServiceAddress(FileTransferApi.WellKnownServiceName, CancellationToken.None), this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
            {
                var directory = Path.GetDirectoryName(_input.LocalPath);
                // could be an unc
                Directory.CreateDirectory(directory);

                // Retries only on a FileLockedFault, whether thrown directly or wrapped as an
                // inner exception. It waits 5 seconds before each of up to 12 retries, so a file
                // that stays locked costs 13 attempts and 60 seconds of waiting before the fault
                // propagates.
                var policy = Policy
                    .Handle<WebApiFaultException<FileLockedFault>>()
                    .OrInnerException<WebApiFaultException<FileLockedFault>>()
                    .WaitAndRetryAsync(12, i => TimeSpan.FromSeconds(5));
                await policy.ExecuteAsync(async () =>
                {
                    var localFile = new FileInfo(_input.LocalPath);
                    // A file from an earlier download is left read-only, and opening it for
                    // writing would fail, so the flag is cleared first on every attempt.
                    if (localFile.Exists)
                    {
                        localFile.IsReadOnly = false;
                    }
                    var downloadResponse = await fileTransferApi.Download(_input.FileTransferTicketId, _input.CancellationToken);

                    // the stream returned from the web service can help track bytes downloaded/moved
                    double totalBytesMoved = 0;
                    // FileMode.Create truncates any existing file, so a retried attempt never
                    // appends to partial output. FileShare.None keeps other handles off the file
                    // until the copy ends. totalBytesMoved is declared inside the retried lambda
                    // and restarts at zero on each attempt.
                    using (var writeStream = new FileStream(_input.LocalPath, FileMode.Create, FileAccess.Write, FileShare.None))
                    using (var progressStream = new ProgressStream(downloadResponse.Stream,
                        p =>
                        {
                            totalBytesMoved += p.BytesMoved;
                            // The percentage is taken against the server-reported length: 512 of
                            // 2048 bytes gives 25. Math.Max turns a zero length into 1 to avoid
                            // dividing by zero.
                            _input.ProgressChanged?.Invoke(Convert.ToInt32((totalBytesMoved / Math.Max(downloadResponse.FileLength, 1)) * 100.0));
                        }))
                    {
                        await progressStream.CopyToAsync(writeStream);
                    }

                    //set file attributes from download request
                    localFile.CreationTimeUtc = downloadResponse.CreationTimeUtc;
                    localFile.LastAccessTimeUtc = downloadResponse.LastAccessTimeUtc;
                    localFile.LastWriteTimeUtc = downloadResponse.LastWriteTimeUtc;
                    localFile.Attributes = downloadResponse.Attributes;
                    // This is applied after Attributes, so the read-only bit ends up set whatever
                    // attributes the server sent.
                    localFile.IsReadOnly = true;
                });
            }
        }
    }
}
