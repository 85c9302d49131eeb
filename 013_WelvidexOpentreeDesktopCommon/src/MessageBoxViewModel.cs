using Autofac.Extras.Bootstrap;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Welvidex.Opentree.Desktop.Common
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// <see cref="IViewModel"/> implementation for a message box.
    /// </summary>
    [IocType]
    internal class MessageBoxViewModel : AbstractViewModel, IMessageBoxViewModel
    {
        private readonly IMessageBoxAggregateService _ioc;
        private readonly MessageBoxViewModelInput _input;

        /// <summary>
        /// Keeps the enum's default value until a button is pressed. Closing the view any other way
        /// leaves it unchanged.
        /// </summary>
        private MessageBoxReturn _chosenResponse;
        private ICommand _response;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxViewModel" /> class.
        /// </summary>
        /// <param name="ioc">Dependency injection wiring.</param>
        /// <param name="input">Message box input.</param>
        /// <exception cref="ArgumentNullException">Input or service not supplied.</exception>
        public MessageBoxViewModel(IMessageBoxAggregateService ioc, MessageBoxViewModelInput input)
        {
            _ioc = ioc ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // Input values are copied into bindable fields so the view can change them.
            // AvailableButtons is not copied and is read from the input.
            _title = _input.Title;
            _message = _input.Message;
            _rememberResponse = _input.RememberResponse;
            _allowRememberResponse = _input.AllowRememberResponse;
            _status = _input.Status;
            _checkMessage = _input.CheckMessage;
        }

        #region Bindings

        private string _title;
        /// <summary>
        /// Gets or sets the title of the message box.
        /// </summary>
        public string Title { get => _title; set { _title = value; OnPropertyChanged(nameof(Title)); } }

        private string _message;
        /// <summary>
        /// Gets or sets the message to display.
        /// </summary>
        public string Message { get => _message; set { _message = value; OnPropertyChanged(nameof(Message)); } }

        private bool _rememberResponse;
        /// <summary>
        /// Gets or sets a value indicating whether the message response option is ticked by default.
        /// </summary>
        public bool RememberResponse { get => _rememberResponse; set { _rememberResponse = value; OnPropertyChanged(nameof(RememberResponse)); } }

        private bool _allowRememberResponse;
        /// <summary>
        /// Gets or sets a value indicating whether the user can set to remember the response choice.
        /// </summary>
        public bool AllowRememberResponse { get => _allowRememberResponse; set { _allowRememberResponse = value; OnPropertyChanged(nameof(AllowRememberResponse)); } }

        private IMessageStatus _status;
        /// <summary>
        /// Gets or sets the status of the question.
        /// </summary>
        public IMessageStatus Status { get => _status; set { _status = value; OnPropertyChanged(nameof(Status)); } }

        private string _checkMessage;
        /// <summary>
        /// Gets or sets the message to display for the remember the user's choice checkbox.
        /// </summary>
        public string CheckMessage { get => _checkMessage; set { _checkMessage = value; OnPropertyChanged(nameof(CheckMessage)); } }

        /// <summary>
        /// Gets or sets the chosen response from the user.
        /// </summary>
        public MessageBoxReturn ChosenResponse { get => _chosenResponse; set { _chosenResponse = value; OnPropertyChanged(nameof(ChosenResponse)); } }

        /// <summary>
        /// Gets the available buttons for the user to choose.
        /// </summary>
        public IList<AvailableButton> AvailableButtons => this._input.AvailableButtons;

        /// <summary>
        /// Gets the command to invoke when a response has been made.
        /// </summary>
        public ICommand Response
        {
            get
            {
                // Created once and reused, so every binding shares the same command instance.
                if (_response == null)
                {
                    _response = new RelayCommand(o =>
                    {
                        // The command parameter must be the AvailableButton of the pressed button,
                        // or the cast fails.
                        var button = (AvailableButton)o;
                        // The response is stored before the view is closed, so it is already set
                        // when the close happens.
                        ChosenResponse = button.Button;
                        _ioc.ViewMediator.CloseView(this);
                    });
                }

                return _response;
            }
        }
        #endregion
    }
}
