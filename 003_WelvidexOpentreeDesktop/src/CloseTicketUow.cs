/*
 * Closes a file-transfer ticket on the remote service, in the same shape as the cancel unit of
 * work. The input holds the ticket id, connection and token. Run opens a FileTransferApi for the
 * connection's service address and identity and issues one CloseTicket call.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class CloseTicketUowInput
    {
        /// <summary>
        /// File transfer ticket id.
        /// </summary>
        public Guid FileTransferTicketId { get; }

        /// <summary>
        /// Connection.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Cancellation token.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        public CloseTicketUowInput(Guid fileTransferTicketId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid is rejected here, reported as ArgumentNullException, so Run is never
            // built for the empty id.
            if (fileTransferTicketId == Guid.Empty)
                throw new ArgumentNullException(nameof(fileTransferTicketId));

            this.FileTransferTicketId = fileTransferTicketId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class CloseTicketUow : ICloseTicketUow
    {
        private readonly ICloseTicketUowAggregateService _ioc;
        private readonly CloseTicketUowInput _input;        

        public CloseTicketUow(ICloseTicketUowAggregateService ioc, CloseTicketUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));            
        }        

        public async Task Run()
        {
            // Only CloseTicket observes the input token; the service address lookup uses
            // CancellationToken.None and cannot be cancelled through it. The API client is
            // disposed when the call ends or throws.
            using (var fileTransferApi = new FileTransferApi(await this._input.Connection.Directory().GetServiceAddress(FileTransferApi.WellKnownServiceName, CancellationToken.None), this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
                await fileTransferApi.CloseTicket(this._input.FileTransferTicketId, this._input.CancellationToken);
        }
    }
}
