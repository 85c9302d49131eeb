/*
 * Ribbon group shown while review content is fullscreen. Its only command sends
 * CloseFullscreenMessage for its view, which ToolsRibbonTabViewModel handles by clearing its
 * fullscreen state and removing this group.
 */
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    [IocType]
    internal class ReviewWorkflowRibbonGroupViewModel : AbstractViewModel, IReviewWorkflowRibbonGroupViewModel
    {
        private readonly IReviewWorkflowRibbonGroupViewModelAggregateService _ioc;
        private readonly ReviewWorkflowRibbonGroupViewModelInput _input;

        /// <summary>
        /// A new header view model is built on every read of this property.
        /// </summary>
        public IRibbonGroupHeaderViewModel Header => new ReviewWorkflowRibbonGroupHeaderViewModel();

        private bool _isEnabled = true;
        public bool Enabled
        {
            get
            {
                return _isEnabled;
            }

            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(Enabled));
            }
        }

        public System.Windows.Input.ICommand CloseCommand { get; }
        
        public ReviewWorkflowRibbonGroupViewModel(
            IReviewWorkflowRibbonGroupViewModelAggregateService ioc,
            ReviewWorkflowRibbonGroupViewModelInput input)
        {
            _ioc = ioc ?? throw new System.ArgumentNullException(nameof(ioc));
            _input = input ?? throw new System.ArgumentNullException(nameof(input));

            // No can-execute delegate is passed here, so Enabled is not consulted by this command.
            CloseCommand = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new Welvidex.Opentree.Desktop.ExplorerControl.CloseFullscreenMessage(), _input.ViewId);
            });
        }
    }
}
