/*
 * Overview entry for the review action. Its Next command sends a ChildTaskSelectedMessage carrying
 * this item to recipients addressed by the view id and user task id. Initialise and OnNext do
 * nothing. The file also defines the message that the review view model sends when its preview
 * switches to or back from a comment's markup.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    using ICommand = System.Windows.Input.ICommand;

    /// <summary>
    /// Shares its registration key with ReviewDocumentActionViewModel, which implements a different
    /// interface.
    /// </summary>
    [IocType(Key = "ReviewDocumentActionIdentifier")]
    internal class ReviewDocumentOverviewActionViewModel : AbstractViewModel, IReviewDocumentOverviewActionViewModel
    {
        private readonly IReviewDocumentOverviewActionViewModelAggregateService _ioc;
        private readonly OverviewActionViewModelInput _input;

        public ActionInformation ActionInformation => _input.ActionInformation;

        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        public ICommand Next { get; }

        public ReviewDocumentOverviewActionViewModel(IReviewDocumentOverviewActionViewModelAggregateService ioc, OverviewActionViewModelInput input)
        {
            _ioc   = ioc   ?? throw new ArgumentNullException(nameof(ioc));
            _input = input ?? throw new ArgumentNullException(nameof(input));

            // The item is wrapped in a one-element array. The message is addressed by the pair of
            // view id and user task id, and the command is disabled while IsBusy is true.
            Next = new RelayCommand(o =>
            {
                _ioc.ApplicationMessenger.Send(new ChildTaskSelectedMessage(ActionInformation, new[] { ActionTaskItem }),
                    (_input.ActionInformation.ViewId, _input.ActionInformation.UserTaskId));
            }, _ => !IsBusy);
        }

        public Task Initialise()
        {
            return Task.CompletedTask;
        }

        public Task OnNext()
        {
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Showing is true when the preview displays a historic comment's markup and false when the
    /// reviewer's own view is restored.
    /// </summary>
    internal class HistoricMarkupDisplayMessage
    {
        public bool Showing { get; set; }
    }
}
