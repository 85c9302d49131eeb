using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>   Class that encapsulates the input for the <see cref="PleaseWaitView" />. </summary>
    public class PleaseWaitViewInput
    {
        /// <summary>   Initializes a new instance of <see cref="PleaseWaitViewInput" />. </summary>
        /// <param name="viewModel">    The view model. </param>
        /// <exception cref="ArgumentNullException"> Thrown when one or more arguments are null. </exception>
        public PleaseWaitViewInput(IPleaseWaitViewModel viewModel)
            => ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));

        /// <summary>   Gets a view model to that this view will be bound to </summary>
        /// <value> The view model. </value>
        public IPleaseWaitViewModel ViewModel { get; }
    }

    /// <summary>   Window showing a please wait message. </summary>
    [IocType]
    public partial class PleaseWaitView : IPleaseWaitView
    {
        /// <summary>   Initializes a new instance of the <see cref="PleaseWaitView" /> class. </summary>
        public PleaseWaitView(
#pragma warning disable CS8073
            PleaseWaitViewInput input)
#pragma warning restore CS8073
        {
            // The view model is assigned before InitializeComponent, so the XAML bindings resolve
            // against it from the start.
            DataContext = input.ViewModel ?? throw new ArgumentNullException(nameof(input));

            InitializeComponent();
        }

        /// <inheritdoc />
        object IView.DataContext
        {
            // Forwards to the WPF DataContext, so code that only knows IView can rebind the
            // window.
            get => DataContext;
            set => DataContext = value;
        }
    }
}
