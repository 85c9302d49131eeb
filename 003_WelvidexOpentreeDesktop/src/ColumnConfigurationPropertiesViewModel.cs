/*
 * Holds the inputs for a column configuration properties view model, and the view model turns two
 * messenger requests into server calls. A save-as-new request builds a configuration from the
 * column manager's ticked columns and announces the result. An update request rebuilds an existing
 * configuration and asks the view to refresh. Both handlers are registered in the constructor,
 * keyed on the view id that their Send calls also use, and stay registered until Dispose
 * unregisters the instance. Each handler brackets its work with OperationStarted and
 * OperationEnded in a finally.
 */
using Autofac.Extras.Bootstrap;
using System;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.Core;
using Welvidex.Opentree.Desktop.ExplorerControl;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System.Collections.Generic;
using System.Threading;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Holds what the properties view model needs: the column manager whose selection is read, the
    /// summary being edited, the view id used as messenger key, and the connection and token passed
    /// to each unit of work.
    /// </summary>
    internal class ColumnConfigurationPropertiesViewModelInput
    {
        public ColumnConfigurationPropertiesViewModelInput(
            CurrentViewRibbonGroupViewModel columnManager,
            ColumnConfigurationSummaryDto configuration,
            Guid viewId,
            Welvidex.Opentree.IClusterModel connection,
            CancellationToken cancellationToken)
        {
            // A Guid can't be null, so the empty value is what gets rejected here; the id would
            // otherwise become the messenger key and go into every unit of work input.
            if (viewId == Guid.Empty)
            {
                throw new ArgumentNullException(nameof(viewId));
            }

            ViewId = viewId;
            ColumnManager = columnManager ?? throw new ArgumentNullException(nameof(columnManager));
            Configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
            Connection = connection ?? throw new ArgumentNullException(nameof(connection));
            CancellationToken = cancellationToken;
        }

        public ColumnConfigurationSummaryDto Configuration { get; set; }
        public Guid ViewId { get; }
        public CurrentViewRibbonGroupViewModel ColumnManager { get; }
        public Welvidex.Opentree.IClusterModel Connection { get; }
        public CancellationToken CancellationToken { get; }
    }

    /// <summary>
    /// Listens, for its lifetime, to save and update requests for one view and runs the matching
    /// units of work; it keeps no UI state of its own.
    /// </summary>
    [IocType]
    internal class ColumnConfigurationPropertiesViewModel : AbstractViewModel, IColumnConfigurationPropertiesViewModel, IDisposable
    {
        private readonly ColumnConfigurationPropertiesViewModelInput _input;
        private readonly IColumnConfigurationPropertiesViewModelAggregateService _ioc;
        
        public ColumnConfigurationPropertiesViewModel(
            IColumnConfigurationPropertiesViewModelAggregateService ioc,
            ColumnConfigurationPropertiesViewModelInput input)
        {
            _input = input ?? throw new ArgumentNullException(nameof(input));
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));

            // Save-as-new handler: takes the columns currently ticked in the column manager,
            // ordered there by visible position, and creates a configuration under the requested
            // name with ascending sort order.
            _ioc.ApplicationMessenger.Register(this, _input.ViewId, true, async (SaveNewColumnConfigurationMessage n) =>
            {
                OperationStarted();

                try
                {
                    List<ColumnDefinition> columns = _input.ColumnManager.GetSelectedColumnDefinitions();

                    ColumnConfiguration configuration = await _ioc.CreateColumnConfigurationUow(new CreateColumnConfigurationUowInput(
                        _input.ViewId,
                        n.Name,
                        columns,
                        SortColumnOrder.Ascending,
                        _input.Connection,
                        _input.CancellationToken)).Run();

                    // CurrentViewRibbonGroupViewModel handles this message by adding the
                    // configuration to its list if the id is new and then selecting it.
                    _ioc.ApplicationMessenger.Send(new ColumnConfigurationCreatedMessage(configuration), _input.ViewId);
                }
                finally
                {
                    OperationEnded();
                }
            },
            false);

            // Update handler: keeps the id, name and source of the configuration in the message
            // and replaces only its column list before saving.
            _ioc.ApplicationMessenger.Register(this, _input.ViewId, true, async (UpdateColumnConfigurationMessage n) =>
            {
                OperationStarted();

                try
                {
                    // A null Columns falls back to the current selection; an empty list is passed
                    // on as it is.
                    List<ColumnDefinition> columns = n.Columns?? _input.ColumnManager.GetSelectedColumnDefinitions();

                    ColumnConfiguration configuration = new ColumnConfiguration()
                    {
                        Id = n.ColumnConfiguration.Id,
                        Name = n.ColumnConfiguration.Name,
                        Columns = columns,
                        Source = n.ColumnConfiguration.Source
                    };

                    await _ioc.UpdateColumnConfigurationUow(new UpdateColumnConfigurationUowInput(
                        _input.ViewId,
                        configuration,
                        _input.Connection,
                        _input.CancellationToken)).Run();

                    // The refresh is sent only after the update completes; if the unit of work
                    // throws, no refresh goes out and the finally still ends the operation.
                    _ioc.ApplicationMessenger.Send(new RefreshMessage(), _input.ViewId);
                }
                finally
                {
                    OperationEnded();
                }
            },
            false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposal unregisters this instance from the application messenger;
        /// CurrentViewRibbonGroupViewModel disposes the previous instance before it creates a
        /// replacement.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (disposing)
                {
                    _ioc.ApplicationMessenger.Unregister(this);
                }
            }
        }
    }
}
