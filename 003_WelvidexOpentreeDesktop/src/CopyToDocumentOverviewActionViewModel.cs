using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview 'action' shown while content is copied to a document.
    /// </summary>
    /// <seealso cref="Welvidex.Opentree.Desktop.ICopyToDocumentOverviewActionViewModel" />
    /// <seealso cref="Welvidex.Opentree.Desktop.IOverviewActionViewModel" />
    /// <seealso cref="Welvidex.Opentree.Desktop.Common.AbstractViewModel" />
    [IocType(Key = "CopyToDocumentActionIdentifier")]
    internal class CopyToDocumentOverviewActionViewModel : AbstractViewModel, ICopyToDocumentOverviewActionViewModel
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards; both properties read straight
        /// from it.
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
        /// Initializes a new instance of the <see cref="T:Welvidex.Opentree.Desktop.CopyToDocumentOverviewActionViewModel" /> class.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public CopyToDocumentOverviewActionViewModel(OverviewActionViewModelInput input)
        {
            // Fails at construction so that the forwarding properties can never dereference null.
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        /// <returns>A task representing the initialisation.</returns>
        public Task Initialise()
        {
            // Nothing is fetched for this overview, so initialisation completes at once.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles any actions required to move next.
        /// </summary>
        /// <returns>A task representing the action.</returns>
        public Task OnNext()
        {
            // Moving on from this step needs no client-side work, so an already completed task is
            // returned.
            return Task.CompletedTask;
        }
    }
}
