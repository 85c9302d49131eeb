using System;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Input values for a message box view.
    /// </summary>
    public class MessageBoxViewInput
    {
        /// <summary>Gets the view model.</summary>
        public IMessageBoxViewModel ViewModel { get; }

        /// <summary>Initializes a new instance of the <see cref="MessageBoxViewInput" /> class.</summary>
        /// <param name="viewModel">View model.</param>
        /// <exception cref="ArgumentNullException">View model is null.</exception>
        public MessageBoxViewInput(IMessageBoxViewModel viewModel)
        {
            // Null is rejected here, so the view can rely on ViewModel being set.
            this.ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }
    }
}
