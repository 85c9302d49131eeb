/*
 * Posts a comment to a task action: the input bundles the action, comment text, connection and
 * cancellation token, and Run resolves the user service base address, builds a UserApi client from
 * the connection identity and the core model's DisableSSLValidation setting, then posts the
 * comment against the action's UserTaskId.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class PostAddCommentToTaskActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        public string Comment { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Unlike the other reference fields the comment has no null check, so null or empty text
        /// is accepted and passed on unchanged.
        /// </summary>
        public PostAddCommentToTaskActionUowInput(
            ActionInformation actionInformation,
            string comment,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Comment = comment;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PostAddCommentToTaskActionUow : IPostAddCommentToTaskActionUow
    {
        private readonly IPostAddCommentToTaskActionUowAggregateService _ioc;
        private readonly PostAddCommentToTaskActionUowInput _input;

        public PostAddCommentToTaskActionUow(
            IPostAddCommentToTaskActionUowAggregateService ioc,
            PostAddCommentToTaskActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            // Both awaits in Run use the same token, the one the view model took from its
            // ActionViewModelInput.
            var baseAddress = await _input.Connection.Directory().GetServiceAddress(
                UserApi.WellKnownServiceName,
                _input.CancellationToken);

            // The client is scoped to this Run by the using declaration and disposed on return or
            // exception.
            using var client = new UserApi(
                baseAddress,
                _input.Connection.Identity(),
                _ioc.CoreModel.Service().DisableSSLValidation);

            await client.PostAddCommentToTaskAction(
                _input.ActionInformation.UserTaskId,
                _input.Comment,
                _input.CancellationToken);
        }
    }
}
