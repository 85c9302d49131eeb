/*
 * Carries the action, task item, cluster connection and cancellation token for the export files
 * get request. The constructor throws ArgumentNullException for a null action, item or connection,
 * and a default token is allowed.
 */
using System;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    internal class SelectExportFilesActionGetUowInput
   {
       public ActionInformation ActionInformation { get; }

       public ActionTaskItem Item { get; }

       public IClusterModel Connection { get; }

       public CancellationToken CancellationToken { get; }

       public SelectExportFilesActionGetUowInput(ActionInformation actionInformation, ActionTaskItem item, IClusterModel connection, CancellationToken cancellationToken)
       {
           ActionInformation = actionInformation ?? throw new ArgumentNullException(nameof(actionInformation));
           Item = item ?? throw new ArgumentNullException(nameof(item));
           Connection = connection ?? throw new ArgumentNullException(nameof(connection));
           CancellationToken = cancellationToken;
       }
   }
}
