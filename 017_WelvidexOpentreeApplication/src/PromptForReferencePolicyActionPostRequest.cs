using Welvidex.Opentree.Application.Common;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides a confirmation that the user wants to checkout (or copyout) all of the children, or to stop now.
    /// </summary>
    public class PromptForReferencePolicyActionPostRequest
    {
        /// <summary>
        /// Gets a value indicating whether the request was submitted without asking the user to make a proper choice again.
        /// </summary>
        public bool RememberResponse { get; set; }

        /// <summary>
        /// Gets a value indicating whether the user wants to checkout selected children, or copyout.
        /// </summary>
        public ReferenceRelationshipType ReferenceCheckoutPolicy { get; set; }
    }
}
