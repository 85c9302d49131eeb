using System.Collections.Generic;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Message box view model input values.
    /// </summary>
    public class MessageBoxViewModelInput
    {
        /// <summary>
        /// Gets the title of the message box.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the message to display.
        /// </summary>
        public string Message { get; }

        /// <summary>
        /// Gets the available buttons for the user to choose.
        /// </summary>
        public IList<AvailableButton> AvailableButtons { get; }

        /// <summary>
        /// Gets a value indicating whether the message response option is ticked by default.
        /// </summary>
        public bool RememberResponse { get; }

        /// <summary>
        /// Gets a value indicating whether the user can set to remember the response choice.
        /// </summary>
        public bool AllowRememberResponse { get; }

        /// <summary>
        /// Gets the status of the question.
        /// </summary>
        public IMessageStatus Status { get; } = new QuestionStatus();

        /// <summary>
        /// Gets the message to display for the remember the user's choice checkbox.
        /// </summary>
        public string CheckMessage { get; } = "Do not show a_gain";

        /// <summary>
        /// Initialises a new instance of the <see cref="MessageBoxViewModelInput" /> class.
        /// </summary>
        public MessageBoxViewModelInput()
        {
        }

        /// <summary>Initialises a new instance of the <see cref="MessageBoxViewModelInput" /> class.</summary>
        /// <param name="title">Title of the message box.</param>
        /// <param name="message">Message to display.</param>
        /// <param name="availableButtons">Available buttons for the user to choose.</param>
        /// <param name="rememberResponse">Whether the message response option is ticked by default.</param>
        /// <param name="allowRememberResponse">Whether the user can set to remember the response choice.</param>
        /// <param name="status">Status of the question.</param>
        /// <param name="checkMessage">The message to display for the remember the user's choice checkbox.</param>
        public MessageBoxViewModelInput(string title, string message, IList<AvailableButton> availableButtons, bool rememberResponse, bool allowRememberResponse, IMessageStatus status, string checkMessage)
        {
            // Title and message are not checked and may be null.
            this.Title = title;
            this.Message = message;
            // The list is kept by reference. MessageBoxViewModel exposes this same list, so later
            // changes to it reach the dialog.
            this.AvailableButtons = availableButtons ?? throw new System.ArgumentNullException(nameof(availableButtons));
            this.RememberResponse = rememberResponse;
            this.AllowRememberResponse = allowRememberResponse;
            // This constructor demands a status. The parameterless one keeps the QuestionStatus
            // default.
            this.Status = status ?? throw new System.ArgumentNullException(nameof(status));
            // This replaces the default text, even with null. An underscore marks the following
            // letter as the access key, as in the default.
            this.CheckMessage = checkMessage;
        }
    }
}
