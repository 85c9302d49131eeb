using System;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Input values for a Picker dialog.
    /// </summary>
    public class PickerDialogInput
    {
        /// <summary>Gets the view model.</summary>
        public IPickerDialogViewModel ViewModel { get; private set; }

        /// <summary>Initializes a new instance of the <see cref="PickerDialogInput" /> class.</summary>
        /// <param name="viewModel">View model.</param>
        /// <exception cref="ArgumentNullException">Dialog view model is null.</exception>
        public PickerDialogInput(IPickerDialogViewModel viewModel)
        {
            // Null is rejected here, so PickerDialog can rely on ViewModel being set.
            this.ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }
    }
}
