/*
 * Dependency bundle, marked instance-per-dependency, for the add-comment-to-document action view
 * model. It holds the application messenger and two unit-of-work factories, a get and a post. Each
 * factory takes its own input object and returns the unit of work wrapped in Owned.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IAddCommentToDocumentActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetAddCommentToDocumentActionUowInput, Owned<IGetAddCommentToDocumentActionUow>> GetAddCommentToDocumentActionUow { get; set; }

        Func<PostAddCommentToDocumentActionUowInput, Owned<IPostAddCommentToDocumentActionUow>> PostAddCommentToDocumentActionUow { get; set; }
    }
}
