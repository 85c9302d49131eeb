/*
 * Carries the arguments a version criteria item needs and supplies an empty placeholder display
 * type for version items. The constructor refuses a default view id, a null container or a null
 * connection.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;
using System.Threading;
using System.Windows;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    public class VersionCriteriaItemViewModelInput
    {
        public IVersionCriteriaContainerViewModel Container { get; }
        public Guid ViewId { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }

        /// <summary>
        /// Unlike the other inputs, the container must be a version criteria container.
        /// </summary>
        public VersionCriteriaItemViewModelInput(IVersionCriteriaContainerViewModel container, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {

            if (viewId == default) {
                throw new ArgumentNullException(nameof(viewId));


            }
            Container = container ?? throw new ArgumentNullException(nameof(container));
            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
    /// <summary>
    /// Placeholder display for a version item without a value; it adds no members.
    /// </summary>
    public class EmptyVersionTextCriteriaDisplayValueViewModel : AbstractViewModel, IEmptyTextCriteriaItemDisplayValueViewModel
    {
    }


}
