using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using System;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;

using Welvidex.Opentree.Application;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Rejects an empty view id and a null connection; the token may be the default.
    /// </summary>
    internal class CurrentViewRibbonGroupViewModelInput
    {
        public CurrentViewRibbonGroupViewModelInput(
            Guid viewId,
            Welvidex.Opentree.IClusterModel connection,
            CancellationToken cancellationToken)
        {
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        public Guid ViewId { get; }
        public Welvidex.Opentree.IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Empty marker view model for the save-as-new action.
    /// </summary>
    public class CurrentViewSaveNewViewModel : AbstractViewModel
    {

    }

    /// <summary>
    /// Empty marker view model for the save action.
    /// </summary>
    public class CurrentViewSaveViewModel : AbstractViewModel
    {

    }
}
