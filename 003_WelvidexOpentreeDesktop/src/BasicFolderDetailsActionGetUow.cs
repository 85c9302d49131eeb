/*
 * Fetches the basic folder details for one action task item from the folder web service.
 * BasicFolderDetailsActionGetUowInput bundles the immutable arguments.
 * BasicFolderDetailsActionGetUow.Run resolves the service address through the connection's
 * directory, opens a FolderApi client with the connection's identity and the core model's SSL
 * setting, and returns the service's response.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree;
    using Welvidex.Opentree.Desktop.Core.Service.Application;
    using Welvidex.Opentree.WebApi;

    public class BasicFolderDetailsActionGetUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Null references are rejected here so Run never meets them. The token is a struct and is
        /// stored as given.
        /// </summary>
        public BasicFolderDetailsActionGetUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    class BasicFolderDetailsActionGetUow : IBasicFolderDetailsActionGetUow
    {
        readonly IBasicFolderDetailsActionGetUowAggregateService _ioc;
        readonly BasicFolderDetailsActionGetUowInput _input;

        public BasicFolderDetailsActionGetUow(IBasicFolderDetailsActionGetUowAggregateService ioc, BasicFolderDetailsActionGetUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<Application.BasicFolderDetailsActionGetResponse> Run()
        {
            // The address is looked up on every Run, keyed by the client's well-known service
            // name.
            var folderAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            using var folderClient = new FolderApi(folderAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);

            // The result is awaited here rather than returned as a bare task because the using
            // declaration disposes folderClient when Run exits, so the request must finish first.
            return await folderClient.BasicFolderDetailsAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
        }
    }
}
