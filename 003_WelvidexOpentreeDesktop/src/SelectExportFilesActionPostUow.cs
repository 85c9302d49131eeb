/*
 * Posts the user's export choices for a single task item to the documents web API. It resolves the
 * documents service address through the connection, opens a client with the connection's identity
 * and SSL setting, and sends the item ids along with the native and attached flags. When current
 * view export is on, it also sends the view id, the column display names and a fixed list of
 * availability labels.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
    [IocType]
    internal class SelectExportFilesActionPostUow : ISelectExportFilesActionPostUow
    {
       private ISelectExportFilesActionPostUowAggregateService _ioc;

       private SelectExportFilesActionPostUowInput _input;

       public SelectExportFilesActionPostUow(SelectExportFilesActionPostUowInput input, ISelectExportFilesActionPostUowAggregateService ioc)
       {
           _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
           _input = input ?? throw new ArgumentNullException(nameof(input));
       }

       /// <summary>
       /// The client is created per call and disposed after the post. Cancellation is passed to
       /// both the address lookup and the post.
       /// </summary>
       public async Task Run()
       {
            var documentsApiServicePath = await _input.Connection.Directory().GetServiceAddress(DocumentsApi.WellKnownServiceName, _input.CancellationToken);
            using (var api = new DocumentsApi(documentsApiServicePath, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                await api.PostSelectExportFilesAction(_input.Item.InstanceId,
                                                       _input.Item.ChildId,
                                                       _input.Item.ChildTaskId,
                                                       _input.ExportNative,
                                                       _input.ExportAttached,
                                                       _input.ExportCurrentView? _input.ActionInformation.ViewId : Guid.Empty,
                                                       _input.ExportCurrentView ? _input.ColumnDisplayNames : new Dictionary<ColumnDefinition, string>(),
                                                       _input.ExportCurrentView ? GetEnumDisplayNames() : null,
                                                       _input.CancellationToken);
            }
       }

        /// <summary>
        /// Builds a new list on every call, pairing five Availability values with fixed English
        /// labels. For example, CheckedIn maps to "Checked In". The labels are literal strings and
        /// are not passed through the string translator.
        /// </summary>
        public List<IEnumDisplayName> GetEnumDisplayNames()
        {
            var availbailityDisplayNames = new List<IEnumDisplayName>();

            availbailityDisplayNames.Add(new EnumDisplayName<Availability>
            {
                EnumValue = Availability.Archived,
                DisplayName = "Archived"
            });

            availbailityDisplayNames.Add(new EnumDisplayName<Availability>
            {
                EnumValue = Availability.CheckedIn,
                DisplayName = "Checked In"
            });

            availbailityDisplayNames.Add(new EnumDisplayName<Availability>
            {
                EnumValue = Availability.CheckedOut,
                DisplayName = "Checked Out"
            });

            availbailityDisplayNames.Add(new EnumDisplayName<Availability>
            {
                EnumValue = Availability.LocationCheckedOut,
                DisplayName = "Location Checked Out"
            });

            availbailityDisplayNames.Add(new EnumDisplayName<Availability>
            {
                EnumValue = Availability.Unknown,
                DisplayName = "Unknown"
            });

            return availbailityDisplayNames;
        }
    }
}
