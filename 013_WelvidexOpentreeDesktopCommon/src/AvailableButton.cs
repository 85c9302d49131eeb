namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// A button the user can choose in a message box.
    /// </summary>
    public class AvailableButton
    {
        /// <summary>
        /// Gets the response the button stands for.
        /// </summary>
        public MessageBoxReturn Button { get; }

        /// <summary>
        /// Gets a value indicating whether the button is the default one.
        /// </summary>
        public bool IsDefault { get; }

        /// <summary>Initialises a new instance of the <see cref="AvailableButton" /> class.</summary>
        /// <param name="button">Response the button stands for.</param>
        /// <param name="isDefault">Whether the button is the default one.</param>
        public AvailableButton(MessageBoxReturn button, bool isDefault)
        {
            // Both values are fixed here, because the properties have no setters.
            this.Button = button;
            this.IsDefault = isDefault;
        }
    }
}
