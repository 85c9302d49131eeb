using System;
using System.Windows;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Input configuration for the Picker dialog.
    /// </summary>
    public class PickerDialogViewModelInput
    {
        /// <summary>
        /// Gets the Picker view model.
        /// </summary>
        public IPickerViewModel ViewModel { get; private set; }

        /// <summary>Initializes a new instance of the <see cref="PickerDialogViewModelInput"/> class.</summary>
        /// <param name="viewModel">Picker view model.</param>
        /// <exception cref="ArgumentNullException">Picker view model is null.</exception>
        public PickerDialogViewModelInput(IPickerViewModel viewModel)
        {
            // Null is rejected here, so consumers can rely on a picker view model being present.
            this.ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }
    }
}
