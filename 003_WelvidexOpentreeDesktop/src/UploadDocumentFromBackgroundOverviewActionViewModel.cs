using System;
using System.Threading.Tasks;
using Autofac.Extras.Bootstrap;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview 'action' shown while a document is uploaded in the background.
    /// </summary>
    /// <seealso cref="Welvidex.Opentree.Desktop.IUploadDocumentFromBackgroundOverviewActionViewModel" />
    /// <seealso cref="Welvidex.Opentree.Desktop.IOverviewActionViewModel" />
    /// <seealso cref="Welvidex.Opentree.Desktop.Common.AbstractViewModel" />
    [IocType(Key = "UploadDocumentFromBackgroundActionIdentifier")]
    internal class UploadDocumentFromBackgroundOverviewActionViewModel : AbstractViewModel, IUploadDocumentFromBackgroundOverviewActionViewModel
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards; the properties below only forward
        /// its values.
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
        /// Initializes a new instance of the <see cref="T:Welvidex.Opentree.Desktop.UploadDocumentFromBackgroundOverviewActionViewModel" /> class.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <exception cref="System.ArgumentNullException">input</exception>
        public UploadDocumentFromBackgroundOverviewActionViewModel(OverviewActionViewModelInput input)
        {
            // Fails at construction so a missing input is never found later through a property
            // read.
            _input = input ?? throw new ArgumentNullException(nameof(input));
        }

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        /// <returns>A task representing the initialisation.</returns>
        public Task Initialise()
        {
            // The upload runs in the background, so this overview has nothing to load and
            // completes at once.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Handles any actions required to move next.
        /// </summary>
        /// <returns>A task representing the action.</returns>
        public Task OnNext()
        {
            // No client-side work is needed to move on, so an already completed task is returned.
            return Task.CompletedTask;
        }
    }
}
