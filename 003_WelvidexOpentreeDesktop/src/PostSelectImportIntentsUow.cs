/*
 * Sends the intents the user selected for one action task item to the folder service.
 * PostSelectImportIntentsUowInput holds the item, the list of SelectedIntentDto values, the
 * connection and a cancellation token. PostSelectImportIntentsUow.Run looks up the folder service
 * address through the connection's directory. It opens a FolderApi client with the connection's
 * identity and the core model's DisableSSLValidation flag. Finally it passes the item's instance,
 * child and child task ids together with the selected intents to SelectImportIntents.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Application;
    using Welvidex.Opentree.Desktop.Core.Service.Application;

    public class PostSelectImportIntentsUowInput
    {
        /// <summary>
        /// The list may be empty but not null; the other references are checked the same way, and
        /// the token is taken as given.
        /// </summary>
        public PostSelectImportIntentsUowInput(ActionInformation actionInformation, ActionTaskItem item, IList<SelectedIntentDto> selectedIntents, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            this.Item = item ?? throw new ArgumentNullException(nameof(item));
            this.SelectedIntents = selectedIntents ?? throw new ArgumentNullException(nameof(selectedIntents));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IList<SelectedIntentDto> SelectedIntents { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }
    }

    [IocType]
    class PostSelectImportIntentsUow : IPostSelectImportIntentsUow
    {
        private readonly IPostSelectImportIntentsUowAggregateService _ioc;

        private readonly PostSelectImportIntentsUowInput _input;

        public PostSelectImportIntentsUow(IPostSelectImportIntentsUowAggregateService ioc, PostSelectImportIntentsUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Returns only when the service call has completed; any exception from the lookup or the
        /// request propagates.
        /// </summary>
        public async Task Run()
        {
            var folderApiAddress = await this._input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, this._input.CancellationToken);

            // The client lives until the end of Run, so it is disposed only after the awaited
            // request.
            using var folderApi = new FolderApi(folderApiAddress, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);
            await folderApi.SelectImportIntents(
                this._input.Item.InstanceId,
                this._input.Item.ChildId,
                this._input.Item.ChildTaskId,
                this._input.SelectedIntents,
                this._input.CancellationToken);
        }
    }
}
