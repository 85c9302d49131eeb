/*
 * Fetches, for one action task item, the folder service's response for the select-files-for-import
 * step. A caller builds a GetSelectFilesForImportUowInput and GetSelectFilesForImportUow.Run uses
 * it. Run looks up the folder service address through the connection's directory. It then opens a
 * FolderApi client with the connection's identity and the core model's DisableSSLValidation
 * setting, and asks for the item's data by instance, child and child task id. One cancellation
 * token covers both the address lookup and the request.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    public class GetSelectFilesForImportUowInput
    {
        /// <summary>
        /// Reference arguments are rejected when null so Run can use them without further checks;
        /// the CancellationToken is a struct and needs no check.
        /// </summary>
        public GetSelectFilesForImportUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            this.Item = item ?? throw new ArgumentNullException(nameof(item));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }
    }

    [IocType]
    class GetSelectFilesForImportUow : IGetSelectFilesForImportUow
    {
        private readonly IGetSelectFilesForImportUowAggregateService _ioc;

        private readonly GetSelectFilesForImportUowInput _input;

        public GetSelectFilesForImportUow(IGetSelectFilesForImportUowAggregateService ioc, GetSelectFilesForImportUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<SelectFilesForImportActionGetResponse> Run()
        {
            // The address is looked up on every Run and not cached, so each call uses the
            // directory's current entry.
            var folderApiAddress = await this._input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this._input.CancellationToken);

            // The using declaration keeps the client alive until the method ends, which is after
            // the awaited request has returned, and then disposes it.
            using var folderApi = new FolderApi(folderApiAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);
            return await folderApi.SelectFilesForImport(
                       this._input.Item.InstanceId,
                       this._input.Item.ChildId,
                       this._input.Item.ChildTaskId,
                       this._input.CancellationToken);
        }
    }
}
