using Autofac.Extras.Bootstrap;
using System;
using System.Windows;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// <see cref="IView"/> implementation for message boxes.
    /// </summary>
    [IocType]
    public partial class MessageBoxView : Window, IMessageBoxView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxView" /> class.
        /// </summary>
        /// <param name="input">Input values.</param>
        /// <exception cref="ArgumentNullException">View model is null</exception>
        public MessageBoxView(MessageBoxViewInput input)
        {
            // A null input and a null view model are both reported against input.
            var viewModel = input?.ViewModel;
            if (viewModel == null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            // The DataContext is set before InitializeComponent, so the bindings it creates find
            // the view model from the start.
            this.DataContext = viewModel;
            InitializeComponent();
        }
    }
}
