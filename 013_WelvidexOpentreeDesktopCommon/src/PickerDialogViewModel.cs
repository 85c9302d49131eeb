using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <inheritdoc cref="IPickerDialogViewModel" />
    [IocType]
    internal class PickerDialogViewModel : AbstractViewModel, IPickerDialogViewModel
    {
        private readonly IPickerDialogViewModelAggregateSevice _ioc;
        private readonly PickerDialogViewModelInput _input;
        private bool _dialogAccepted;

        /// <summary>
        /// Created lazily on first read. The accept command captures CanAccept at that moment, so
        /// CanAccept must be set before AcceptDialogCommand is first read.
        /// </summary>
        private System.Windows.Input.ICommand _acceptDialogCommand;
        private System.Windows.Input.ICommand _cancelDialogCommand;

        /// <summary>   Gets or sets a value that determines if the
        ///             <see cref="PickerDialogViewModel.AcceptDialogCommand">accept command</see> can execute. </summary>
        public Predicate<object> CanAccept { get; set; }

        /// <inheritdoc />
        public IPickerViewModel PickerViewModel => _input.ViewModel;

        /// <inheritdoc />
        public bool DialogAccepted
        {
            get => _dialogAccepted;
            set
            {
                _dialogAccepted = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public System.Windows.Input.ICommand AcceptDialogCommand =>
            _acceptDialogCommand ??= new RelayCommand(o =>
            {
                // Set before closing, so code that reads DialogAccepted once the view has closed
                // sees the outcome. CloseView is passed no dialog result.
                DialogAccepted = true;

                if (_input.ViewModel != null)
                {
                    // The wrapped picker is told it is no longer open before its host window goes
                    // away.
                    _input.ViewModel.IsOpen = false;
                }

                _ioc.ViewMediator.CloseView(this, null);
            }, CanAccept);

        /// <inheritdoc />
        public System.Windows.Input.ICommand CancelDialogCommand =>
            _cancelDialogCommand ??= new RelayCommand(o =>
            {
                DialogAccepted = false;

                if (_input.ViewModel != null)
                {
                    // The wrapped picker's own cancel runs first, with the same parameter. A
                    // picker without a cancel command is skipped.
                    _input.ViewModel.CancelDialogCommand?.Execute(o);
                    _input.ViewModel.IsOpen = false;
                }

                _ioc.ViewMediator.CloseView(this, null);
            });

        /// <summary>   Initializes a new instance of <see cref="PickerDialogViewModel" />. </summary>
        /// <param name="ioc"> The IoC container we are currently using. </param>
        /// <param name="input"> The input for this class. </param>
        /// <exception cref="ArgumentNullException"> Thrown when one or more arguments are null</exception>
        public PickerDialogViewModel(IPickerDialogViewModelAggregateSevice ioc,
#pragma warning disable CS8073
            PickerDialogViewModelInput input)
#pragma warning restore CS8073
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));
            // we don't need them in a dialog
            // the owning dialog will do the accepting and cancelling
            _input.ViewModel.ShowAcceptAndCancelButtons = false;
        }

        /// <inheritdoc />
        public void Loaded(object sender)
        {
            if (_input.ViewModel != null)
            {
                // The wrapped picker's dialog is only shown once the host dialog has loaded.
                _input.ViewModel.ShowDialog();
            }
        }
    }
}
