/*
 * Immutable argument bundle carrying an action, one task item, a cluster connection and a
 * cancellation token for a unit of work.
 */
namespace Welvidex.Opentree.Desktop
{
    using System;
    using Autofac.Extras.Bootstrap;
    using Welvidex.Opentree;

    public class GetSelectFolderKeywordValuesUowInput
    {
        public ActionInformation ActionInformation { get; }

        public ActionTaskItem Item { get; }

        public IClusterModel Connection { get; }

        public System.Threading.CancellationToken CancellationToken { get; }

        /// <summary>
        /// The three references are null-checked so consumers can use them without checks. The
        /// token is a struct stored as given, so a default token never signals cancellation.
        /// </summary>
        public GetSelectFolderKeywordValuesUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, System.Threading.CancellationToken cancellationToken)
        {
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
