/*
 * Builds the menu entry for workflow settings. The input class validates and carries the view id,
 * context id, root settings model, connection and token. The view model's constructor immediately
 * creates the settings content view model through the injected factory and exposes it as Item;
 * nothing else is loaded here.
 */
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Threading;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    public class WorkflowsMenuItemViewModelInput
    {
        public Guid ViewId { get; }
        public long ContextId { get; }
        public ISettingsContainerViewModel RootModel { get; }
        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public WorkflowsMenuItemViewModelInput(Guid viewId, long contextId, ISettingsContainerViewModel rootModel, 
                                               IClusterModel connection, CancellationToken cancellationToken)
        {
            // An empty Guid is rejected as missing, and the root model and connection must be
            // non-null. The context id is not checked.
            if (viewId == Guid.Empty) { throw new ArgumentNullException(nameof(viewId)); }
            ViewId = viewId;
            ContextId = contextId;
            RootModel = rootModel ?? throw new ArgumentNullException(nameof(RootModel));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }

    [IocType]
    internal class WorkflowsMenuItemViewModel : AbstractViewModel, IWorkflowsMenuItemViewModel
    {
        private readonly IWorkflowsMenuItemViewModelAggregateService _ioc;
        private readonly WorkflowsMenuItemViewModelInput _input;
        public ISettingsContainerViewModel Item { get; }

        public WorkflowsMenuItemViewModel(IWorkflowsMenuItemViewModelAggregateService ioc, WorkflowsMenuItemViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The same five values are forwarded unchanged, so the content input's own checks
            // repeat these and pass for any input that got this far.
            Item = ioc.CreateWorkflowsSettingsContentViewModel.Invoke(new WorkflowsSettingsContentViewModelInput(_input.ViewId, _input.ContextId, input.RootModel, _input.Connection, _input.CancellationToken)) ;
        }

    }
}
