using Autofac.Extras.Bootstrap;
using System;
using System.Windows;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// <see cref="IView"/> implementation for the Picker dialog.
    /// </summary>
    [IocType]
    public partial class PickerDialog : Window, IPickerDialog
    {
        /// <summary>Initializes a new instance of the <see cref="PickerDialog" /> class.</summary>
        /// <param name="input">Configuration values.</param>
        /// <exception cref="ArgumentNullException">No view model is supplied.</exception>
        public PickerDialog(PickerDialogInput input)
        {
            // The DataContext is set before InitializeComponent, so the XAML bindings find the
            // view model when they are created.
            this.DataContext = input.ViewModel ?? throw new ArgumentNullException(nameof(input));
            InitializeComponent();
        }
    }
}
