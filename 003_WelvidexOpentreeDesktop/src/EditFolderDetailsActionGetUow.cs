/*
 * Fetches the current details for an edit-folder action from the folder service.
 * EditFolderDetailsActionGetUowInput carries the action, the selected task item, the cluster
 * connection and a cancellation token. Run resolves the folder service address through the
 * connection's directory, opens a FolderApi with the connection's identity and the core service's
 * SSL-validation setting, and returns the server's EditFolderActionGetResponse.
 */
using System;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    public class EditFolderDetailsActionGetUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        public EditFolderDetailsActionGetUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // CancellationToken is a struct, so it gets no null check; passing default means no
            // cancellation.
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal sealed class EditFolderDetailsActionGetUow
        : IEditFolderDetailsActionGetUow, IUnitOfWork<EditFolderActionGetResponse>
    {
        private readonly IEditFolderDetailsActionGetUowAggregateService _ioc;
        private readonly EditFolderDetailsActionGetUowInput _input;

        public EditFolderDetailsActionGetUow(IEditFolderDetailsActionGetUowAggregateService ioc, EditFolderDetailsActionGetUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<EditFolderActionGetResponse> Run()
        {
            // The address lookup and the API call share the same token, and the using block
            // disposes the FolderApi after the awaited call finishes or throws.
            using (var api = new FolderApi(await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Only the item's three ids are sent; the ActionInformation held in the input is
                // not read here.
                return await api.EditFolderAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }
}
