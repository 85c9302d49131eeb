using System.ComponentModel;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <inheritdoc cref="IPleaseWaitViewModel" />
    [IocType]
    public class PleaseWaitViewModel : AbstractViewModel, IPleaseWaitViewModel
    {
        /// <summary>
        /// Message raises PropertyChanged on every set, so the text can be updated while the window
        /// is shown. IsOpen is true from Loaded until Closing.
        /// </summary>
        private string _message;

        /// <summary>   Gets a value indicating whether the dialog is open. </summary>
        /// <value> <c>true</c> if the dialog is open, <c>false</c> otherwise. </value>
        public bool IsOpen { get; private set; }

        /// <inheritdoc />
        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public void Loaded(object sender) => IsOpen = true;

        /// <inheritdoc />
        public void Closing(CancelEventArgs e) => IsOpen = false;
    }
}
