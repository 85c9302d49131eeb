/*
 * Backs the ribbon group that closes the search panel of one view. Its command sends a hide
 * message scoped to the view id from its input, and the command is refused while IsBusy is true.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;
using Welvidex.Opentree.Desktop.ExplorerControl.Navigation;
using System;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    class CloseSearchRibbonGroupViewModel : AbstractViewModel, ICloseSearchRibbonGroupViewModel
    {
        private readonly ICloseSearchRibbonGroupViewModelAggregateService _ioc;

        private readonly CloseSearchRibbonGroupViewModelInput _input;

        public IRibbonGroupHeaderViewModel Header
        {
            // Each read builds a new header instance, so two reads never return the same object.
            get => new CloseSearchRibbonGroupHeaderViewModel();
        }

        private bool _isEnabled = true;

        public bool Enabled { get => _isEnabled; set { _isEnabled = value; OnPropertyChanged(); } }

        public ICommand CloseSearchTab { get; }

        public CloseSearchRibbonGroupViewModel(ICloseSearchRibbonGroupViewModelAggregateService ioc, CloseSearchRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));

            _input = input ?? throw new ArgumentNullException(nameof(input));

            CloseSearchTab = new RelayCommand(o =>
            {
                // The view id from the input is passed as the scope of the message.
                _ioc.ApplicationMessenger.Send(new HideSearchCriteriaPanelMessage(), _input.ViewId);
            }, o =>
            {
                // The command re-checks this condition, so closing is refused while an operation
                // is busy.
                return !IsBusy;
            });
        }     
    }
}
