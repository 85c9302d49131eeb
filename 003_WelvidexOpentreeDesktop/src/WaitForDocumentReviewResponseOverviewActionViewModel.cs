namespace Welvidex.Opentree.Desktop
{
    using System;
    using System.Threading.Tasks;

    using Autofac.Extras.Bootstrap;

    using Welvidex.Opentree.Desktop.Common;

    /// <summary>
    /// Defines the <see cref="WaitForDocumentReviewResponseOverviewActionViewModel" />
    /// </summary>
    [IocType(Key = "WaitForDocumentReviewResponseActionIdentifier")]
    internal class WaitForDocumentReviewResponseOverviewActionViewModel : AbstractViewModel, IWaitForDocumentReviewResponseOverviewActionViewModel
    {
        /// <summary>
        /// The _input
        /// </summary>
        private readonly OverviewActionViewModelInput _input;

        /// <summary>
        /// Initializes a new instance of the <see cref="WaitForDocumentReviewResponseOverviewActionViewModel"/> class.
        /// </summary>
        /// <param name="input">The input<see cref="OverviewActionViewModelInput"/></param>
        public WaitForDocumentReviewResponseOverviewActionViewModel(OverviewActionViewModelInput input)
        {
            this._input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Gets the ActionInformation
        /// </summary>
        public ActionInformation ActionInformation => this._input.ActionInformation;

        /// <summary>
        /// Gets the ActionTaskItem
        /// </summary>
        public ActionTaskItem ActionTaskItem => this._input.ActionTaskItem;

        /// <summary>
        /// The Initialise
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        public Task Initialise()
        {
            // This action has nothing to load, so it completes at once.
            return Task.CompletedTask;
        }

        /// <summary>
        /// The OnNext
        /// </summary>
        /// <returns>The <see cref="Task"/></returns>
        public Task OnNext()
        {
            // Waiting for a review response offers no step forward, so Next does nothing.
            return Task.CompletedTask;
        }
    }
}
