/*
 * Dependency bundle, marked instance-per-dependency, for the add-documents-to-task action view
 * model. It holds the application messenger and three unit-of-work factories: get, patch and post.
 * Each factory takes its own input type and returns the unit of work wrapped in Owned.
 */
using System;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Core;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(InstanceScope = AggregateServiceInstanceScope.InstancePerDependency)]
    internal interface IAddDocumentsToTaskActionViewModelAggregateService
    {
        IApplicationMessenger ApplicationMessenger { get; set; }

        Func<GetAddDocumentsToTaskActionUowInput, Owned<IGetAddDocumentsToTaskActionUow>> GetAddDocumentsToTaskActionUow { get; set; }

        Func<PatchAddDocumentsToTaskActionUowInput, Owned<IPatchAddDocumentsToTaskActionUow>> PatchAddDocumentsToTaskActionUow { get; set; }

        Func<PostAddDocumentsToTaskActionUowInput, Owned<IPostAddDocumentsToTaskActionUow>> PostAddDocumentsToTaskActionUow { get; set; }
    }
}
