using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview 'action' shown while a document stage is being updated.
    /// </summary>
    /// <seealso cref="Welvidex.Opentree.Desktop.IUpdateDocumentStageOverviewActionViewModel" />
    /// <seealso cref="Welvidex.Opentree.Desktop.IOverviewActionViewModel" />
    /// <seealso cref="Welvidex.Opentree.Desktop.Common.AbstractViewModel" />
    [IocType(Key = "UpdateDocumentStageActionIdentifier")]
    internal class UpdateDocumentStageOverviewActionViewModel : AbstractViewModel, IUpdateDocumentStageOverviewActionViewModel
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards, so both pass-through properties
        /// below can read it without a check.
        /// </summary>
        private readonly OverviewActionViewModelInput _input;

        /// <summary>
        /// Gets the action information.
        /// </summary>
        /// <value>The action information.</value>
        public ActionInformation ActionInformation => _input.ActionInformation;

        /// <summary>
        /// Gets the action task item.
        /// </summary>
        /// <value>The action task item.</value>
        public ActionTaskItem ActionTaskItem => _input.ActionTaskItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Welvidex.Opentree.Desktop.UpdateDocumentStageOverviewActionViewModel" /> class.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public UpdateDocumentStageOverviewActionViewModel(OverviewActionViewModelInput input)
        {
            // Fails at construction rather than later, when the first property read would
            // otherwise dereference null.
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        /// <returns>A task representing the initialisation.</returns>
        public Task Initialise()
        {
            // No preparation is done; the overview only displays the action information and task
            // item, so it completes at once.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles any actions required to move next.
        /// </summary>
        /// <returns>A task representing the action.</returns>
        public Task OnNext()
        {
            // Moving on from this step needs no client-side work, so this returns an already
            // completed task.
            return Task.CompletedTask;
        }
    }
}
