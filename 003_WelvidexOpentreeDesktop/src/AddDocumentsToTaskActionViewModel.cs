/*
 * View model for the add-documents step of a task action: Initialise runs a get unit of work and
 * Next runs a post unit, each built from the shared input's action information, connection and
 * cancellation token. Each unit is owned for one Run and disposed by its using declaration before
 * the surrounding OperationStarted scope closes.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "AddDocumentsToTaskActionIdentifier")]
    internal class AddDocumentsToTaskActionViewModel : AbstractViewModel, IAddDocumentsToTaskActionViewModel
    {
        private readonly IAddDocumentsToTaskActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        public AddDocumentsToTaskActionViewModel(
            IAddDocumentsToTaskActionViewModelAggregateService ioc,
            ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Next forwards to NextImpl; unlike the comment step, no can-execute predicate is
            // supplied here.
            Next = new RelayCommand(async o => await NextImpl());
        }

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => false;

        public ICommand Back { get; }

        public ICommand Next { get; }
         
        /// <summary>
        /// Exceptions from Run propagate to the caller after both the owned unit and the
        /// OperationStarted scope are disposed.
        /// </summary>
        public async Task Initialise()
        {
            using (OperationStarted())
            {
                using var owned = _ioc.GetAddDocumentsToTaskActionUow(
                    new GetAddDocumentsToTaskActionUowInput(
                        ActionInformation,
                        _input.Connection,
                        _input.CancellationToken));

                var response = await owned.Run();
            }
        }

        /// <summary>
        /// The post is built from the action information, connection and token only; the Items list
        /// is not part of this request.
        /// </summary>
        private async Task NextImpl()
        {
            using (OperationStarted())
            {
                using var owned = _ioc.PostAddDocumentsToTaskActionUow(
                    new PostAddDocumentsToTaskActionUowInput(
                        ActionInformation,
                        _input.Connection,
                        _input.CancellationToken));

                await owned.Run();
            }
        }
    }
}
