using System;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.Core.Service.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Input to the unit of work
    /// </summary>
    public class ReportCheckinIssuesActionGetUowInput
    {
        /// <summary>
        /// Information about the action
        /// </summary>
        public ActionInformation ActionInformation { get; }

        /// <summary>
        /// Item being processed by the action at the time
        /// </summary>
        public ActionTaskItem Item { get; }

        /// <summary>
        /// WebAPI connection
        /// </summary>
        public IClusterModel Connection { get; }

        /// <summary>
        /// Abort token.
        /// </summary>
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="actionInformation">Action information</param>
        /// <param name="item">Item being processed</param>
        /// <param name="connection">WebAPI connection</param>
        /// <param name="cancellationToken">Abort token.</param>
        public ReportCheckinIssuesActionGetUowInput(
            ActionInformation actionInformation,
            ActionTaskItem item,
            IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // Action information, item and connection are required; a default token means the work
            // cannot be cancelled.
            ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
            Item = item ?? throw new ArgumentNullException(nameof(item));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

}
