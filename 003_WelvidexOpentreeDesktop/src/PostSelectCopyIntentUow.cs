using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Encapsulates the IOC input to the <see cref="PostSelectCopyIntentUow"/>.
    /// </summary>
    internal class PostSelectCopyIntentUowInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="actionInformation">The <see cref="ActionInformation"/> of the active action.</param>
        /// <param name="item">The current item.</param>
        /// <param name="selectedIntent">The intent selected with its associated template or filetype.</param>
        /// <param name="connection">The host key.</param>
        /// <param name="cancellationToken"><see cref="System.Threading.CancellationToken"/> for cancellation of this task (optional).</param>
        public PostSelectCopyIntentUowInput(ActionInformation actionInformation, ActionTaskItem item, SelectedCopyIntentDto selectedIntent, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            // Every reference input is required, including the selected intent, so Run never posts
            // a null selection.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            SelectedIntent = selectedIntent ?? throw new ArgumentNullException(nameof(selectedIntent));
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
        /// The intent that was selected with its associated template or filetype.
        /// </summary>
        public SelectedCopyIntentDto SelectedIntent { get; }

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
    /// Provides services to <see cref="PostSelectCopyIntentUow"/> via the Inversion of Control.
    /// </summary>
    [IocType]
    internal class PostSelectCopyIntentUow : IPostSelectCopyIntentUow
    {
        #region Dependent Services

        private readonly IPostSelectCopyIntentsUowAggregateService _ioc;

        #endregion // Dependent Services

        private readonly PostSelectCopyIntentUowInput _input;

        public PostSelectCopyIntentUow(PostSelectCopyIntentUowInput input, IPostSelectCopyIntentsUowAggregateService ioc)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Posts the chosen intent with its template or file type for the item's instance, child
        /// and child task.
        /// </summary>
        public async Task Run()
        {
            // The folder service address is resolved for each call rather than cached.
            var folderServiceAddress = await _input.Connection.Directory().GetServiceAddress(FolderApi.WellKnownServiceName, _input.CancellationToken);

            using (FolderApi folderApi = new FolderApi(folderServiceAddress, _input.Connection.Identity(), _ioc.CoreModel.Service().DisableSSLValidation))
            {

                // Same method name as the fetch in GetSelectCopyIntentsUow; the extra selected
                // intent argument picks the posting overload.
                await folderApi.SelectCopyIntents(_input.Item.InstanceId, _input.Item.ChildId, _input.Item.ChildTaskId, _input.SelectedIntent, _input.CancellationToken);
            }
        }
    }
}
