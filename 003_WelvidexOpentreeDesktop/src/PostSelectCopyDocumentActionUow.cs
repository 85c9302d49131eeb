using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Encapsulates the IOC input to the <see cref="PostSelectCopyDocumentActionUow"/>.
    /// </summary>
    internal class PostSelectCopyDocumentActionUowInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="actionInformation">The <see cref="ActionInformation"/> of the active action.</param>
        /// <param name="item">The current item.</param>
        /// <param name="documentId">The selected document id.</param>
        /// <param name="connection">The host key.</param>
        /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/> for cancellation of this task (optional).</param>
        public PostSelectCopyDocumentActionUowInput(ActionInformation actionInformation, ActionTaskItem item, long documentId, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Action information, item and connection are required; a null fails here rather than
            // later inside Run.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            // The document id is a plain value and is passed through unchecked, so zero or a
            // negative id reaches the server as given.
            DocumentId = documentId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            // A default token is accepted and means the request cannot be cancelled.
            CancellationToken = cancellationToken;
        }

        /// <summary>
        /// The <see cref="ActionInformation"/> describing the action.
        /// </summary>
        public ActionInformation ActionInformation { get; }

        /// <summary>
        /// The current item.
        /// </summary>
        public ActionTaskItem Item { get; }

        /// <summary>
        /// The id of the document that have been selected.
        /// </summary>
        public long DocumentId { get; }

        /// <summary>
        /// The host key.
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// <see cref="System.Threading.CancellationToken"/> for cancellation of this task.
        /// </summary>
        public System.Threading.CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Provides services to <see cref="PostSelectCopyDocumentActionUow"/> via the Inversion of Control.
    /// </summary>
    [IocType]
    internal class PostSelectCopyDocumentActionUow : IPostSelectCopyDocumentActionUow
    {
        #region Dependent Services

        private readonly IPostSelectCopyDocumentActionUowAggregateService _ioc;

        #endregion // Dependent Services

        private readonly PostSelectCopyDocumentActionUowInput _input;

        public PostSelectCopyDocumentActionUow(PostSelectCopyDocumentActionUowInput input, IPostSelectCopyDocumentActionUowAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Resolves the folder service address on every run, then posts the chosen document against
        /// the item's instance, child and child task.
        /// </summary>
        public async Task Run()
        {
            // The address is looked up per call, so a change in the directory takes effect on the
            // next run without restarting the client.
            var folderServiceAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            // The API client is disposed after the single request; it is not shared between runs.
            using (FolderApi folderApi = new FolderApi(folderServiceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {
                // Any failure or cancellation propagates to the caller, which decides whether to
                // log or rethrow.
                await folderApi.SelectCopyDocument(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.DocumentId, _input.CancellationToken);
            }
        }
    }
}
