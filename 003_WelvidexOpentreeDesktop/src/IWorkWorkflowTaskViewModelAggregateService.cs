/*
 * Supplies a transient factory that takes task definition input and an IoC key and returns a keyed
 * resolver for task definition view models.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Settings.Workflow;
using System;

namespace Welvidex.Opentree.Desktop
{
    [IocAggregateService(AggregateServiceInstanceScope.Transient)]
    internal interface IWorkWorkflowTaskViewModelAggregateService
    {
        Func<TaskDefinitionViewModelInput, IocKey, IIocKeyedTypeResolver<ITaskDefinitionViewModel>> CreateTaskDefinitionViewModel { get; set; }
    }
}
