/*
 * Downloads the preview of one document into a new temporary file and returns that file's full
 * path. Run resolves the documents service address from the cluster connection, requests the
 * preview stream for the instance and document ids, and copies the stream into the temp file. The
 * caller owns the file afterwards: the preview view model opens it as a PDF and deletes it when
 * the preview is replaced or disposed.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;


namespace Welvidex.Opentree.Desktop
{
    public class GetDocumentPreviewUowInput
    {
        public long InstanceId { get; }

        public long DocumentId { get; }

        public Welvidex.Opentree.IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public GetDocumentPreviewUowInput(long instanceId, long documentId, Welvidex.Opentree.IClusterModel connection, CancellationToken cancellationToken)
        {
            this.InstanceId = instanceId;
            this.DocumentId = documentId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetDocumentPreviewUow : IGetDocumentPreviewUow
    {
        private readonly IGetDocumentPreviewUowAggregateService _ioc;
        private readonly GetDocumentPreviewUowInput _input;

        public GetDocumentPreviewUow(GetDocumentPreviewUowInput input, IGetDocumentPreviewUowAggregateService ioc)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<string> Run()
        {
            var documentsApiUri = await this._input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, this._input.CancellationToken);

            using var api = new DocumentsApi(documentsApiUri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);

            var (previewStream, token) = await api.Preview(this._input.InstanceId, this._input.DocumentId, this._input.CancellationToken);

            // Path.GetTempFileName creates an empty, uniquely named file, and Create below
            // truncates and reopens it for writing.
            var tempfile = new FileInfo(Path.GetTempFileName());
            if (!tempfile.Directory.Exists)
            {
                tempfile.Directory.Create();
            }
            // The file stream stays open until Run returns, after the copy. The preview stream is
            // closed once it has been copied.
            using var tempfileStream = tempfile.Create();
            await previewStream.CopyToAsync(tempfileStream);
            previewStream.Close();

            // The path is returned even when the preview stream was empty, which gives a
            // zero-length file.
            return tempfile.FullName;
        }
    }
}
