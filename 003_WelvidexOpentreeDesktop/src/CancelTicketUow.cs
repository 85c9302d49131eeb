/*
 * Asks the remote file-transfer service to cancel one ticket. CancelTicketUowInput bundles the
 * ticket id, the cluster connection and a cancellation token. CancelTicketUow.Run uses that
 * connection to look up the service address and identity, opens a FileTransferApi for the single
 * CancelTicket call, and disposes it afterwards.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class CancelTicketUowInput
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

        public CancelTicketUowInput(Guid fileTransferTicketId, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.FileTransferTicketId = fileTransferTicketId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        /// <summary>
        /// Takes only the ticket id from the transfer item and does not keep the item itself. A
        /// null item is rejected before the connection is checked.
        /// </summary>
        public CancelTicketUowInput(TransferItem transferItem, IClusterModel connection, CancellationToken cancellationToken)
        {
            if (transferItem == null)
                throw new ArgumentNullException(nameof(transferItem));

            this.FileTransferTicketId = transferItem.FileTransferTicketId;            
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class CancelTicketUow : ICancelTicketUow
    {
        private readonly ICancelTicketUowAggregateService _ioc;
        private readonly CancelTicketUowInput _input;        

        public CancelTicketUow(ICancelTicketUowAggregateService ioc, CancelTicketUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));            
        }        

        public async Task Run()
        {
            // The address lookup runs with CancellationToken.None, so the input token governs only
            // the CancelTicket request itself. The SSL validation flag comes from the core model's
            // service settings, and the using block disposes the API client even if the call
            // throws.
            using (var fileTransferApi = new FileTransferApi(await this._input.Connection.Directory().GetServiceAddress(FileTransferApi.WellKnownServiceName, CancellationToken.None), this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation))
                await fileTransferApi.CancelTicket(this._input.FileTransferTicketId, this._input.CancellationToken);
        }
    }
}
