/*
 * Wraps one task definition and exposes its TaskIdentifier, which is read from the input's
 * TaskDefinitionDto on each access. The constructor requires both the aggregate service and the
 * input, and throws ArgumentNullException when either is null.
 */
using Welvidex.Opentree.Application;
using System;

namespace Welvidex.Opentree.Desktop
{
    [Autofac.Extras.Bootstrap.IocType]
    internal class WorkflowTaskViewModel : Common.AbstractViewModel, IWorkflowTaskViewModel
    {
        private readonly IWorkWorkflowTaskViewModelAggregateService _ioc;
        private readonly WorkflowTaskViewModelInput _input;

        public ITaskIdentifier TaskIdentifier => _input.TaskDefinitionDto.TaskIdentifier;

        internal WorkflowTaskViewModel(IWorkWorkflowTaskViewModelAggregateService ioc, WorkflowTaskViewModelInput input) : base()
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }
    }
}
