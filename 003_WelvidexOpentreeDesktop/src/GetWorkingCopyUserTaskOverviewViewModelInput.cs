/*
 * Carries the inputs for building a working copy user task overview view model, and its
 * constructor rejects a missing task, a missing connection or an empty view id.
 */
using System;
using System.Threading;
using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    internal class GetWorkingCopyUserTaskOverviewViewModelInput
   {
       public UserTaskDto UserTask { get; }
       
       public Guid ViewId { get; }

       public IClusterModel Connection { get; }

       public CancellationToken CancellationToken { get; }

       public GetWorkingCopyUserTaskOverviewViewModelInput(UserTaskDto userTask, Guid viewId, IClusterModel connection, CancellationToken cancellationToken)
       {
           // An empty view id is reported with ArgumentNullException, like the null reference
           // arguments.
           if(viewId == Guid.Empty)
               throw new ArgumentNullException(nameof(viewId));

           UserTask = userTask ?? throw new ArgumentNullException(nameof(userTask));
           ViewId = viewId;
           Connection = connection ?? throw new ArgumentNullException(nameof(connection));
           CancellationToken = cancellationToken;
       }
   }

}
