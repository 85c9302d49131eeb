/*
 * Fetches the keyword values that a document child task can select from the folder service. The
 * input bundles the action, the task item whose instance, child and child task ids address the
 * request, the cluster connection and a cancellation token. Run looks up the folder service
 * address in the connection's directory, opens a FolderApi with the connection's identity and the
 * configured SSL validation setting, and returns the service's response unchanged.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    public class GetSelectDocumentKeywordValuesUowInput
    {
        public ActionInformation ActionInformation { get; }
        public ActionTaskItem Item { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        public GetSelectDocumentKeywordValuesUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // The token is a struct and needs no null check; default(CancellationToken) means no
            // cancellation.
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class GetSelectDocumentKeywordValuesUow : IGetSelectDocumentKeywordValuesUow
    {
        private readonly IGetSelectDocumentKeywordValuesUowAggregateService _ioc;
        private readonly GetSelectDocumentKeywordValuesUowInput _input;

        public GetSelectDocumentKeywordValuesUow(IGetSelectDocumentKeywordValuesUowAggregateService ioc,
                                        GetSelectDocumentKeywordValuesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<SelectDocumentKeywordValuesActionGetResponse> Run()
        {
            var folderApiAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The using declaration disposes the client when Run returns or throws, after the
            // request has finished.
            using var api = new FolderApi(folderApiAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation);
            var keywords = await api.SelectDocumentKeywordValues(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);

            return keywords;
        }
    }
}
