/*
 * Deletes one folder on the server. Run looks up the folder service address through the input's
 * cluster connection, opens a FolderApi client with the connection's identity and the core model's
 * SSL-validation setting, and asks it to delete the folder by instance and folder id. The input
 * object carries the ids, the connection and the cancellation token, and only the connection is
 * null-checked.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Serilog;


namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Holds the arguments for one delete; the ids are stored as given with no range check.
    /// </summary>
    public class DeleteFolderUowInput
    {
        public long InstanceId { get; }

        public long FolderId { get; }

        public Welvidex.Opentree.IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public DeleteFolderUowInput(long instanceId, long folderId, Welvidex.Opentree.IClusterModel connection, CancellationToken cancellationToken)
        {
            this.InstanceId = instanceId;
            this.FolderId = folderId;
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class DeleteFolderUow : IDeleteFolderUow
    {
        private readonly IDeleteFolderUowAggregateService _ioc;
        private readonly DeleteFolderUowInput _input;

        public DeleteFolderUow(IDeleteFolderUowAggregateService ioc, DeleteFolderUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// One cancellation token covers both the address lookup and the delete, so cancelling
        /// stops whichever step is running.
        /// </summary>
        public async Task Run()
        {
            var folderApiUri = await this._input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this._input.CancellationToken);
            Log.Debug($"{this}: InstanceId: {this._input.InstanceId} Id: {this._input.FolderId}");

            // The using declaration disposes the client when Run returns or throws, after the
            // awaited delete has finished.
            using var api = new FolderApi(folderApiUri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);
            await api.Delete(this._input.InstanceId, this._input.FolderId, this._input.CancellationToken);
            
        }
    }
}
