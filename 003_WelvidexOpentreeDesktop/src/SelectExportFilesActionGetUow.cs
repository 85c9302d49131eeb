/*
 * Runs one request that fetches the export files action data for a single task item from the
 * documents web API. It resolves the documents service address from the connection's directory and
 * opens an API client with the connection's identity and the core model's SSL validation setting.
 * It then asks for the data by the item's instance, child and child task ids.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal class SelectExportFilesActionGetUow : ISelectExportFilesActionGetUow
    {
       private ISelectExportFilesActionGetUowAggregateService _ioc;

       private SelectExportFilesActionGetUowInput _input;

       public SelectExportFilesActionGetUow(SelectExportFilesActionGetUowInput input, ISelectExportFilesActionGetUowAggregateService ioc)
       {
           _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
           _input = input ?? throw new ArgumentNullException(nameof(input));
       }

       /// <summary>
       /// The API client is disposed as soon as the response is returned. A failure in the address
       /// lookup or the call reaches the caller unchanged.
       /// </summary>
       public async Task<SelectExportFilesActionGetResponse> Run()
       {
            var documentsApiServicePath = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            using (var api = new DocumentsApi(documentsApiServicePath, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                return await api.GetSelectExportFilesAction(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.CancellationToken);
            }
       }
   }
}
