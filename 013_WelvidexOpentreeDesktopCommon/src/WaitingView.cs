using System;
using Autofac.Extras.Bootstrap;

namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>   Class that encapsulates the input for the <see cref="WaitingView" />. </summary>
    public class WaitingViewInput
    {
        /// <summary>   Initializes a new instance of <see cref="WaitingViewInput" />. </summary>
        /// <param name="viewModel">    The view model. </param>
        /// <exception cref="ArgumentNullException"> Thrown when one or more arguments are null. </exception>
        public WaitingViewInput(IWaitingViewModel viewModel)
        {
            ViewModel = viewModel ?? throw new ArgumentNullException(nameof(viewModel));
        }

        /// <summary>   Gets a view model to that this view will be bound to </summary>
        /// <value> The view model. </value>
        public IWaitingViewModel ViewModel { get; private set; }
    }

    /// <summary>   Window showing a waiting message. </summary>
    [IocType]
    public partial class WaitingView : IWaitingView
    {
        /// <summary>   Initializes a new instance of the <see cref="WaitingView" /> class. </summary>
        internal WaitingView(WaitingViewInput input)
        {
            // A null input and an input without a view model are both reported against input.
            var viewModel = input?.ViewModel ?? throw new ArgumentNullException(nameof(input));
            // Set before InitializeComponent, so bindings resolve against the view model while the
            // XAML loads.
            DataContext = viewModel;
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
