/*
 * Reads the keyword groups and values offered for a select-folder-keyword-values step. Run looks
 * up the folder service address through the connection's directory, opens a FolderApi with the
 * connection identity and the SSL-validation setting from the core model, and returns the server
 * response for the item's instance, child and child task ids.
 */
using System;
using System.Threading.Tasks;

using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal sealed class GetSelectFolderKeywordValuesUow
        : IGetSelectFolderKeywordValuesUow, IUnitOfWork<SelectFolderKeywordValuesActionGetResponse>
    {
        private readonly IGetSelectFolderKeywordValuesUowAggregateService _ioc;
        private readonly GetSelectFolderKeywordValuesUowInput _input;

        public GetSelectFolderKeywordValuesUow(IGetSelectFolderKeywordValuesUowAggregateService ioc, GetSelectFolderKeywordValuesUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task<SelectFolderKeywordValuesActionGetResponse> Run()
        {
            using (var api = new FolderApi(await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken), _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // The FolderApi is disposed when the using block exits, after the awaited response
                // arrives.
                return await api.SelectFolderKeywordValues(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
        }
    }
}
