/*
 * Holds one status message for binding: a status, the text, a main-message flag and an
 * arrangement. Each setter stores its value and raises the property change under that property's
 * name. ToString gives the message text.
 */
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    [IocType]
    public class MessageViewModel : AbstractViewModel, IMessageViewModel
    {
        #region Local Variables

        private IMessageStatus _status;

        private string _message;

        private bool _isMainMessage;

        private Arrangement _arrangement;

        #endregion // Local Variables

        #region Public Properties
        public IMessageStatus Status
        {
            get => _status;
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        public string Message
        {
            get => _message;
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public bool IsMainMessage
        {
            get => _isMainMessage;
            set
            {
                _isMainMessage = value;
                OnPropertyChanged("IsMainMessage");
            }
        }

        public Arrangement Arrangement
        {
            get => _arrangement;
            set
            {
                _arrangement = value;
                OnPropertyChanged("Arrangement");
            }
        }

        #endregion // Public Properties


        #region Base Class

        /// <summary>
        ///  Message string.
        /// </summary>
        public override string ToString()
        {
            // Returns the text exactly as stored, so it is null until Message has been set.
            return Message;
        }

        #endregion // Base Class
    }
}
