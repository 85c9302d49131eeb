/*
 * Fetches the keyword values for the folder being copied. The input class carries the action
 * information, task item, connection and cancellation token. Run looks up the folder service
 * address through the connection's directory, opens a FolderApi with the connection's identity and
 * the core model's SSL setting, and returns the service's response for the item's instance, child
 * and child task ids.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// ActionInformation, Item and Connection are checked for null here, so Run can use them
    /// without further checks.
    /// </summary>
    public class GetSelectCopyFolderKeywordValuesUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public System.Threading.CancellationToken CancellationToken { get; }

        public GetSelectCopyFolderKeywordValuesUowInput(ActionInformation actionInformation, ActionTaskItem item,
            IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The cancellation token is a struct, so it is stored without a null check; a default
            // token never cancels.
            CancellationToken = cancellationToken;
        }
    }


    [IocType]
    internal class GetSelectCopyFolderKeywordValuesUow : IGetSelectCopyFolderKeywordValuesUow
    {
        private readonly IGetSelectCopyFolderKeywordValuesUowAggregateService _ioc;
        private readonly GetSelectCopyFolderKeywordValuesUowInput _input;

        public GetSelectCopyFolderKeywordValuesUow(IGetSelectCopyFolderKeywordValuesUowAggregateService ioc, GetSelectCopyFolderKeywordValuesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<SelectCopyFolderKeywordValuesActionGetResponse> Run()
        {
            // The service address is resolved on every Run, so each call asks the directory again.
            var folderServiceUri = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);
            // The using declaration disposes the API client when Run returns or throws.
            using var folderApi = new FolderApi(folderServiceUri, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            // Only the item's three ids identify the copy target on the service.
            return await folderApi.SelectCopyFolderKeywordValues(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
    }
}
