/*
 * Reports the end of a post-get-working-copy action to the server. The input carries an error flag
 * along with the action, the child task item, the connection and a cancellation token. Run looks
 * up the documents service address, opens a DocumentsApi client with the connection's identity and
 * posts the flag for that child task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The three references are required and throw when null; HasErrors and the token are value
    /// types and are stored as given.
    /// </summary>
    public class PostGetWorkingCopyActionPostUowInput
    {
        public PostGetWorkingCopyActionPostUowInput(bool hasErrors, ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
        {
            this.HasErrors = hasErrors;
            this.ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            this.Item = item ?? throw new ArgumentNullException(nameof(item));
            this.Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            this.CancellationToken = cancellationToken;
        }

        public bool HasErrors { get; }

        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }
    }

    [IocType]
    internal class PostGetWorkingCopyActionPostUow : IPostGetWorkingCopyActionPostUow
    {
        private readonly IPostGetWorkingCopyActionPostUowAggregateService _ioc;
        private readonly PostGetWorkingCopyActionPostUowInput _input;

        public PostGetWorkingCopyActionPostUow(IPostGetWorkingCopyActionPostUowAggregateService ioc, PostGetWorkingCopyActionPostUowInput input)
        {
            this._ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// HasErrors is passed through unchanged, so the same call records either success or
        /// failure of the client-side step for the child task named by InstanceId, ChildId and
        /// ChildTaskId. Failures propagate to the caller.
        /// </summary>
        public async Task Run()
        {
            var uri = await this._input.Connection.Directory().GetServiceAddress(Core.Service.Application.DocumentsApi.WellKnownServiceName, this._input.CancellationToken);

            using var documentApi = new Core.Service.Application.DocumentsApi(uri, this._input.Connection.Identity(), this._ioc.CoreModel.Service().DisableSSLValidation);
            await documentApi.PostGetWorkingCopyActionPost(this._input.HasErrors, this._input.Item.InstanceId, this._input.Item.ChildId, this._input.Item.ChildTaskId, this._input.CancellationToken);
        }
    }
}
