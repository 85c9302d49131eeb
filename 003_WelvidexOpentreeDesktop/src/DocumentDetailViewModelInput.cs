/*
 * Holds the selection, view id, connection and cancellation token that a document detail view
 * model is built from, and checks them when constructed.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core.Service.Application;
using JetBrains.Annotations;

namespace Welvidex.Opentree.Desktop
{
    public class DocumentDetailViewModelInput {
        public Guid ViewId { get;  }
        public System.Collections.Generic.IList<TaskItem> SelectedItems { get; }
        public IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
        
        public DocumentDetailViewModelInput( System.Collections.Generic.IList<TaskItem> selectedItems, Guid viewId, IClusterModel connection, CancellationToken cancellationToken) {
            // An empty Guid is treated as missing and rejected with ArgumentNullException, the
            // same as the null references below. The token is the only value that is not checked.
            if (viewId == Guid.Empty)
                throw new ArgumentNullException(nameof(viewId));
            else 
                ViewId = viewId;
            SelectedItems  = selectedItems ?? throw new ArgumentNullException(nameof(selectedItems));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }


}
