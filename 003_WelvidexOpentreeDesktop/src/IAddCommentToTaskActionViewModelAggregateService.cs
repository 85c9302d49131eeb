/*
 * Dependency bundle, marked instance-per-dependency, for the add-comment-to-task action view
 * model. It holds the application messenger and two factories, a get and a post. Each factory maps
 * its input object to a unit of work wrapped in Owned.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IAddCommentToTaskActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }
        Func<GetAddCommentToTaskActionUowInput, Owned<IGetAddCommentToTaskActionUow>> GetAddCommentToTaskActionUow { get; set; }

        Func<PostAddCommentToTaskActionUowInput, Owned<IPostAddCommentToTaskActionUow>> PostAddCommentToTaskActionUow { get; set; }
    }
}
