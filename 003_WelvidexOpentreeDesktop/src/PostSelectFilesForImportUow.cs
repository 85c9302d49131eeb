/*
 * Sends the user's chosen file ids for one action task item to the folder service.
 * PostSelectFilesForImportUowInput carries the item, the id list, the connection and a
 * cancellation token. PostSelectFilesForImportUow.Run resolves the folder service address from the
 * connection's directory and opens a FolderApi client. It then calls the SelectFilesForImport
 * overload that also takes the ids, and returns no result.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Desktop.Core.Service.Application;

    public class PostSelectFilesForImportUowInput
    {
        public PostSelectFilesForImportUowInput(ActionInformation actionInformation, ActionTaskItem item, IList<Guid> fileIds, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            this.Item = item ?? throw new ArgumentNullException(nameof(item));
            // Only null is rejected; an empty list passes this check and is sent as it is.
            this.FileIds = fileIds ?? throw new ArgumentNullException(nameof(fileIds));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IList<Guid> FileIds { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }
    }

    [IocType]
    class PostSelectFilesForImportUow : IPostSelectFilesForImportUow
    {
        private readonly IPostSelectFilesForImportUowAggregateService _ioc;

        private readonly PostSelectFilesForImportUowInput _input;

        public PostSelectFilesForImportUow(IPostSelectFilesForImportUowAggregateService ioc, PostSelectFilesForImportUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Completes without a value; an exception from the address lookup or from the request
        /// reaches the caller unchanged.
        /// </summary>
        public async Task Run()
        {
            // The service address is resolved anew on each Run, under the same token as the
            // request.
            var folderApiAddress = await this._input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this._input.CancellationToken);

            // The using declaration disposes the client only when Run ends, after the awaited call
            // has completed.
            using var folderApi = new FolderApi(folderApiAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);
            // Unlike the fetch step, this overload takes the FileIds list after the three item
            // ids.
            await folderApi.SelectFilesForImport(
                this._input.Item.InstanceId,
                this._input.Item.ChildId,
                this._input.Item.ChildTaskId,
                this._input.FileIds,
                this._input.CancellationToken);
        }
    }
}
