/*
 * Carries the view id, context id, root settings model, cluster connection and cancellation token
 * into the workflows settings content view model. WorkflowsMenuItemViewModel fills it from its own
 * input.
 */
using System;
using System.Threading;
using System.Windows.Input;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Autofac.Extras.Bootstrap;
using ICommand = System.Windows.Input.ICommand;

namespace Welvidex.Opentree.Desktop
{
    public class WorkflowsSettingsContentViewModelInput
    {
        public Guid ViewId { get; }
        public long ContextId { get; }
        public ISettingsContainerViewModel RootModel { get; }
        public IClusterModel Connection { get; }

        public CancellationToken CancellationToken { get; }

        public WorkflowsSettingsContentViewModelInput(Guid viewId, long contextId,  ISettingsContainerViewModel rootModel, IClusterModel connection, 
                                              CancellationToken cancellationToken)
        {
            // Guid.Empty counts as missing and throws ArgumentNullException, as do a null root
            // model or connection. Any context id is accepted.
            if (viewId == Guid.Empty) { throw new ArgumentNullException(nameof(viewId)); }
            ViewId = viewId;
            ContextId = contextId;
            RootModel = rootModel ?? throw new ArgumentNullException(nameof(rootModel));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }
    }
}
