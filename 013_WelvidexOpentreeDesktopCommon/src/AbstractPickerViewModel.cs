using System.ComponentModel;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Abstract picker view model implementation.
    /// </summary>
    public abstract class AbstractPickerViewModel : AbstractViewModel, IPickerViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractPickerViewModel"/> class.
        /// </summary>
        public AbstractPickerViewModel()
        {
            // The accept and cancel buttons show unless a subclass turns them off.
            _showAcceptAndCancelButtons = true;
        }

        private bool _showAcceptAndCancelButtons;
        /// <summary>
        /// Gets or sets a value indicating whether to show the accept and cancel buttons.
        /// </summary>
        public bool ShowAcceptAndCancelButtons { get => _showAcceptAndCancelButtons; set { _showAcceptAndCancelButtons = value; OnPropertyChanged(nameof(ShowAcceptAndCancelButtons)); } }

        private ICommand _cancelCommand;
        /// <summary>
        /// Gets a command to cancel the dialog.
        /// </summary>
        public ICommand CancelDialogCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new RelayCommand(param =>
                    {
                        // Subclasses can veto by setting e.Cancel in CancelDialog. The base leaves
                        // it false, so the dialog closes.
                        var args = new CancelEventArgs();
                        CancelDialog(args);
                        if (!args.Cancel)
                        {
                            DialogCancelled();
                        }
                    },
                    o =>
                    {
                        // Cancelling is disabled while IsBusy is true.
                        return !IsBusy;
                    });
                }

                return _cancelCommand;
            }
        }

        /// <summary>
        /// The IsOpen setter skips an unchanged value, so no redundant change notification is
        /// raised.
        /// </summary>
        private bool _isOpen;
        /// <summary>
        /// Gets or sets a value indicating whether the dialog is open or not.
        /// </summary>
        public bool IsOpen { get => _isOpen; set { if (_isOpen == value) { return; } _isOpen = value; OnPropertyChanged(nameof(IsOpen)); } }

        /// <summary>
        /// Show the dialog as a system dialog.
        /// </summary>
        public virtual void ShowDialog()
        {
        }

        /// <summary>
        /// Confirm the cancellation request.
        /// </summary>
        /// <param name="e">Input arguments to cancel.</param>
        protected virtual void CancelDialog(CancelEventArgs e)
        {
        }

        /// <summary>
        /// Cancelling the request has completed.
        /// </summary>
        protected virtual void DialogCancelled()
        {
            // An override must call base or clear IsOpen itself, or the dialog stays open.
            this.IsOpen = false;
        }
    }
}
