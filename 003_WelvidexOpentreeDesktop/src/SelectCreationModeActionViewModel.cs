/*
 * Action view model for choosing how a document is created. Its SourceSelected command posts the
 * chosen creation mode for the action's item to the folder service through
 * PostSelectCreationModeUow. The IocType key lets the container resolve this class by that key
 * string. It reports that auto-select is allowed, that only a single item is supported, and that
 * it is not a final action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    internal interface ISelectCreationModeActionViewModel : IActionViewModel
    {

    }

    [IocType(Key="SelectCreationModeActionIdentifier")]
    internal class SelectCreationModeActionViewModel   : AbstractViewModel, ISelectCreationModeActionViewModel
    {
        private readonly ISelectCreationModeActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;

        public bool AllowAutoselect => true;
        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public bool CanCancel => _input.ActionInformation.CanCancel;

        public IList<ActionTaskItem> Items => _input.Items;
        public bool IsFinalAction => false;
        
        public ICommand SourceSelected { get; }

        public ICommand Back { get; }
        public ICommand Next { get; }

        public SelectCreationModeActionViewModel(ISelectCreationModeActionViewModelAggregateService ioc,
                                                ActionViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The command parameter must be a DocumentCreationModeDto, or the cast throws.
            // Can-execute is false while IsBusy is true.
            SourceSelected = new RelayCommand(async o => await SourceSelectedImpl((DocumentCreationModeDto)o),
                                     o => !IsBusy);
        }

        public Task Initialise()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Posts the mode for the first item only, in line with SupportsMultiple being false; an
        /// empty Items list makes First throw. OperationEnded runs even when the post fails, and
        /// the exception then propagates into the command's async lambda.
        /// </summary>
        private async Task SourceSelectedImpl(DocumentCreationModeDto mode)
        {
            OperationStarted();
            try
            {
                await _ioc.PostSelectCreationModeUow(new PostSelectCreationModeUowInput(
                                                        ActionInformation,
                                                        _input.Items.First(),
                                                        mode,
                                                        _input.Connection,
                                                        _input.CancellationToken)).Run();
            }
            finally
            {
                OperationEnded();
            }
        }
    }
}
