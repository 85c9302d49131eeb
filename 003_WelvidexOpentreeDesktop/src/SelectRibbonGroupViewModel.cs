/*
 * Turns the select ribbon buttons into grid selection requests. Select all, clear and invert each
 * send a SelectGridRowMessage tagged with the view id, and a fourth command shows a Windows toast
 * built from a template. Every command is disabled while IsBusy is true.
 */
using System;
using Welvidex.Opentree.Desktop.Common;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.ExplorerControl.GridView;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class SelectRibbonGroupViewModel : AbstractViewModel, ISelectRibbonGroupViewModel
    {
        /// <summary>
        /// Each read returns a new header instance.
        /// </summary>
        public IRibbonGroupHeaderViewModel Header => new SelectRibbonGroupHeaderViewModel();

        /// <summary>
        /// Starts true, unlike the reference tab, which starts disabled.
        /// </summary>
        private bool _isEnabled = true;
        public bool Enabled 
        {
            get => _isEnabled;
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }
        public ICommand SelectCommand { get; }
        public ICommand SelectNoneCommand { get; }
        public ICommand InvertSelectionCommand { get; }
        public ICommand ToastCommand { get; }

        private readonly ISelectRibbonGroupViewModelAggregateService _ioc;
        private readonly SelectRibbonGroupViewModelInput _input;

        public SelectRibbonGroupViewModel(
            ISelectRibbonGroupViewModelAggregateService ioc, SelectRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            
            // The group does not change rows itself; whatever handles SelectGridRowMessage for
            // this view id does the work.
            SelectCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new SelectGridRowMessage(SelectGridRow.SelectAll), _input.ViewId);
            }, o => !IsBusy);
            
            SelectNoneCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new SelectGridRowMessage(SelectGridRow.Clear), _input.ViewId);
            }, o => !IsBusy);
            
            InvertSelectionCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new SelectGridRowMessage(SelectGridRow.Invert), _input.ViewId);
            }, o => !IsBusy);
            
            // Unlike the other three commands, this one goes to the Windows notifier instead of
            // the messenger and carries no view id.
            ToastCommand = new RelayCommand(o =>
            {
                _ioc.WindowsNotifier.Send(_ioc.WindowsNotificationTemplate.OpentreeToast());
            }, o => !IsBusy);
        }
    }
}
