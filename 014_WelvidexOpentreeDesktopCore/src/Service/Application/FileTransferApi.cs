using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.WebApi;
using Newtonsoft.Json;

namespace Welvidex.Opentree.Desktop.Core.Service.Application
{
  /// <summary>
  /// Each call passes the same token to the retry policy and the request, so one cancellation stops
  /// both.
  /// </summary>
  public class FileTransferApi : AbstractApi
  {
    /// <summary>
    ///   Well known name of the uploads and project downloads service
    /// </summary>
    public static readonly string WellKnownServiceName = "/Application/Secured";

    /// <summary>
    /// Constructor: base API url and user token passed
    /// </summary>
    /// <param name="basePath">basePath</param>
    /// <param name="userToken">userToken</param>
    public FileTransferApi(Uri basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
    {
    }

    /// <summary>
    /// Constructor: base API url and user token passed
    /// </summary>
    /// <param name="basePath">basePath</param>
    /// <param name="userToken">userToken</param>
    public FileTransferApi(String basePath, IUserToken userToken, bool allowUntrustedSSL) : base(basePath, userToken, allowUntrustedSSL)
    {
    }

    /// <summary>
    ///   Get ticket that expires after a short period of time
    /// </summary>
    /// <param name="ticketId">Guid which specifies which ticket to retrieve.</param>
    /// <param name="cancellationToken">cancellationToken.</param>
    public async Task<FileTransferTicket> GetTicket(Guid ticketId, CancellationToken cancellationToken)
    {
      // An empty Guid is rejected before any request is made and reported as a missing argument,
      // even though a Guid cannot be null.
      if (ticketId == Guid.Empty)
      {
        throw new ArgumentNullException(nameof(ticketId));
      }

      var retVal = await _client.GetAsync<FileTransferTicket>($"filetransfer/tickets/{ticketId}", DefaultPolicy(cancellationToken), cancellationToken);
      return retVal;
    }

    /// <summary>
    ///   Request a new ticket to allow a file to be uploaded or downloaded.
    /// </summary>
    /// <param name="request">request.</param>
    /// <param name="cancellationToken">cancellationToken.</param>
    /// <returns></returns>
    public async Task<FileTransferTicket> RequestFileTransferTicket(FileTransferTicketRequest request, CancellationToken cancellationToken)
    {
      if (request == null)
      {
        throw new ArgumentNullException(nameof(request));
      }

      // The JSON body is disposed once the post completes, so it is built fresh for each call.
      using var content = JsonSerializerConstants.Communication.WithAutoName.GetContent(request);
      var retVal = await _client.PostAsync<FileTransferTicket>("filetransfer/tickets/request", content, DefaultPolicy(cancellationToken), cancellationToken);
      return retVal;
    }

    /// <summary>
    ///   Close the ticket associated with the transfer so that the file can be accessed.
    /// </summary>
    /// <param name="ticketId">Guid which specifies which ticket to close.</param>
    /// <param name="cancellationToken">cancellationToken.</param>
    /// <returns></returns>
    public async Task CloseTicket(Guid ticketId, CancellationToken cancellationToken)
    {
      // Closing makes the transferred file accessible; only a non-empty id reaches the server.
      if (ticketId == Guid.Empty)
      {
        throw new ArgumentNullException(nameof(ticketId));
      }

      await _client.PostAsync($"filetransfer/tickets/{ticketId}/close", DefaultPolicy(cancellationToken), cancellationToken);
    }

    /// <summary>
    ///   Cancel the ticket associated with the transfer and delete the file if it was uploaded to the server.
    /// </summary>
    /// <param name="ticketId">Guid which specifies which ticket to close.</param>
    /// <param name="cancellationToken">cancellationToken.</param>
    /// <returns></returns>
    public async Task CancelTicket(Guid ticketId, CancellationToken cancellationToken)
    {
      // Cancelling also removes an uploaded file from the server, so it should not follow a
      // successful close.
      if (ticketId == Guid.Empty)
      {
        throw new ArgumentNullException(nameof(ticketId));
      }

      await _client.PostAsync($"filetransfer/tickets/{ticketId}/cancel", DefaultPolicy(cancellationToken), cancellationToken);
    }

    /// <summary>
    ///   Supply the file stream to be uploaded along with the ticket.
    /// </summary>
    /// <param name="ticketId">Guid which specifies which ticket to upload to.</param>
    /// <param name="uploadStream">Stream of file to upload.</param>
    /// <param name="filename">Name of file being uploaded.</param>
    /// <param name="cancellationToken">cancellationToken.</param>
    /// <returns></returns>
    public async Task<FileTransferTicket> Upload(Guid ticketId, Stream uploadStream, string filename, CancellationToken cancellationToken)
    {
      if (ticketId == Guid.Empty)
      {
        throw new ArgumentNullException(nameof(ticketId));
      }

      using (var form = new MultipartFormDataContent())
      {
        // The stream is wrapped, not copied, so it must be readable and positioned at the data to
        // send; disposing the content here also disposes uploadStream.
        using (var fileContent = new StreamContent(uploadStream))
        {
          // The file part is labelled "multipart/form-data", not the file's own media type, so
          // every upload goes out with the same part type whatever the file holds.
          fileContent.Headers.ContentType = MediaTypeHeaderValue.Parse("multipart/form-data");
          form.Add(fileContent, "file", filename);
          // The request is awaited inside both using blocks so the form and stream stay open until
          // the body has been sent.
          var retVal = await _client.PostAsync<FileTransferTicket>($"filetransfer/upload/{ticketId}", form, DefaultPolicy(cancellationToken), cancellationToken);
          return retVal;
        }
      }
    }

    /// <summary>
    ///   Get the StreamResponse for the specified file ticket Id
    /// </summary>
    /// <param name="ticketId">Guid which specifies which ticket to download.</param>
    /// <param name="cancellationToken">cancellationToken.</param>
    /// <returns></returns>
    public async Task<DownloadFileResponse> Download(Guid ticketId, CancellationToken cancellationToken)
    {
      if (ticketId == Guid.Empty)
      {
        throw new ArgumentNullException(nameof(ticketId));
      }

      // Only the headers are read before this returns, so the body is not buffered and the
      // returned stream reads straight from the connection; the caller owns that stream and must
      // dispose it.
      var response = await _client.SendAsync($"filetransfer/download/{ticketId}", DefaultPolicy(cancellationToken), HttpMethod.Post, HttpCompletionOption.ResponseHeadersRead, cancellationToken);

      // Metadata arrives as JSON in the "FileData" header rather than in the body, because the
      // body is the file itself. When the header is absent, fileData stays null.
      response.Headers.TryGetValues("FileData", out var fileData);

      // Without the header the response carries only default metadata, and only the first header
      // value is parsed when there are several.
      var retval = fileData == null ? new DownloadFileResponse() : JsonConvert.DeserializeObject<DownloadFileResponse>(fileData.First());
      retval.Stream = await response.Content.ReadAsStreamAsync();
      return retval;
    }
  }
}
