/*
 * Sends a change set for an add-documents task action: the input holds the action, two lists of
 * (folderId, instanceId) pairs, the connection and a cancellation token, and Run resolves the user
 * service address, opens a UserApi client and patches the action identified by its UserTaskId with
 * both lists. The client is disposed once the patch completes or throws.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public class PatchAddDocumentsToTaskActionUowInput
    {
        public ActionInformation ActionInformation { get; }

        /// <summary>
        /// Pairs reported as added; required to be non-null but may be empty.
        /// </summary>
        public IList<(long folderId, long instanceId)> Added { get; }

        /// <summary>
        /// Pairs reported as removed; the same null rule as Added applies.
        /// </summary>
        public IList<(long folderId, long instanceId)> Removed { get; }

        public bool Successful { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Both lists are stored by reference, so changes made to them before Run executes are what
        /// Run passes to the client.
        /// </summary>
        public PatchAddDocumentsToTaskActionUowInput(
            ActionInformation actionInformation,
            IList<(long folderId, long instanceId)> added,
            IList<(long folderId, long instanceId)> removed,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Added = added ?? throw new ArgumentNullException(nameof(added));
            Removed = removed ?? throw new ArgumentNullException(nameof(removed));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class PatchAddDocumentsToTaskActionUow : IPatchAddDocumentsToTaskActionUow
    {
        private readonly IPatchAddDocumentsToTaskActionUowAggregateService _ioc;
        private readonly PatchAddDocumentsToTaskActionUowInput _input;

        public PatchAddDocumentsToTaskActionUow(
            IPatchAddDocumentsToTaskActionUowAggregateService ioc,
            PatchAddDocumentsToTaskActionUowInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        public async Task Run()
        {
            var baseAddress = await _input.Connection.Directory().GetServiceAddress(
                UserApi.WellKnownServiceName,
                _input.CancellationToken);

            using var client = new UserApi(
                baseAddress,
                _input.Connection.Identity(),
                _ioc.CoreModel.Service().DisableSSLValidation);

            // Added and Removed travel in one call, and the call is made even when both lists are
            // empty.
            await client.PatchAddDocumentsToTaskAction(
                _input.ActionInformation.UserTaskId,
                _input.Added,
                _input.Removed,
                _input.CancellationToken);
        }
    }
}
