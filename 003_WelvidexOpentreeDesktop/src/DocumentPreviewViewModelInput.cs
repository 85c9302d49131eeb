/*
 * Holds what a document preview view model needs, namely the view id, the selected items, the
 * cluster connection and a cancellation token, all checked in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using Welvidex.Opentree.WebApi;

namespace Welvidex.Opentree.Desktop
{
    public class DocumentPreviewViewModelInput
    {
        public Guid ViewId { get; }
        public IList<TaskItem> SelectedItems { get; }

        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public DocumentPreviewViewModelInput(IList<TaskItem> selectedItems, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty view id is rejected with ArgumentNullException naming viewId, as are null
            // selected items and a null connection; the token may be default.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }
            ViewId = viewId;
            SelectedItems = selectedItems ?? throw new ArgumentNullException(nameof(selectedItems));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

    }
}
