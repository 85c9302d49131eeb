/*
 * View model for an action that offers a choice among viable tasks. Initialise and the Refresh
 * command both run RefreshImpl, which wraps its work in OperationStarted/OperationEnded. StartTask
 * accepts only a ViableTaskDto as its parameter. StartTask and Refresh are both disabled while
 * IsBusy is true, and the first input item, connection and token come from the shared
 * ActionViewModelInput.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;
using JetBrains.Annotations;
using Serilog;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType(Key = "ExclusiveChoiceActionIdentifier"), UsedImplicitly]
    internal class ExclusiveChoiceActionViewModel : AbstractViewModel, IExclusiveChoiceActionViewModel
    {
        public ExclusiveChoiceActionViewModel([NotNull] IExclusiveChoiceActionViewModelAggregateService ioc, [NotNull] ActionViewModelInput input) {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The cast inside depends on the CanExecute check below, which requires the parameter
            // to be a ViableTaskDto.
            StartTask = new RelayCommand(o => {
                OperationStarted();
                try {
                    ViableTaskDto action = (ViableTaskDto) o;
                } finally {
                    OperationEnded();
                }
            }, o => !IsBusy && o is ViableTaskDto);

            // Refresh follows the same path as Initialise. Because RefreshImpl is awaited, an
            // exception it logs and rethrows surfaces from this lambda.
            Refresh = new RelayCommand(async o => await RefreshImpl(),
                o => !IsBusy);
        }

        public async Task Initialise() {
            await RefreshImpl();
        }

        public bool AllowAutoselect => true;

        public bool SupportsMultiple => false;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public IList<ActionTaskItem> Items => _input.Items;

        public bool IsFinalAction => false;

        public ObservableCollection<ViableTaskDto> Actions { get; } = new ObservableCollection<ViableTaskDto>();

        public ICommand StartTask { get; }

        public ICommand Refresh { get; }

        public ICommand Back { get; }

        public ICommand Next { get; }

        /// <summary>
        /// Any failure is logged as a warning and then as the full exception text before it is
        /// rethrown. OperationEnded runs in every case.
        /// </summary>
        private Task RefreshImpl() {
            OperationStarted();
            try {
                return Task.CompletedTask;
            } catch (Exception e) {
                Log.Warning($"{this}: Refresh failed");
                Log.Error(e.ToString());
                throw;
            } finally {
                OperationEnded();
            }
        }

        private readonly IExclusiveChoiceActionViewModelAggregateService _ioc;
        private readonly ActionViewModelInput _input;
    }
}
