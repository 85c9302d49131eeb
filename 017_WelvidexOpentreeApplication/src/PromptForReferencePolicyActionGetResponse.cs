namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Provides details about a request to prompt the client for a response to what reference policy it would like
    /// to apply for a child document.
    /// </summary>
    public class PromptForReferencePolicyActionGetResponse
    {
        /// <summary>
        /// Gets the number of children that should be checked out to on the client due to how they are bound.
        /// </summary>
        public int DirectCount { get; set; }

        /// <summary>
        /// Gets the number of children that would be checked out because of how their parents are bound.
        /// </summary>
        public int NestedCount { get; set; }

        /// <summary>
        /// Gets the number of children that are not checked out - but will be attached to on check-in due to live bindings.
        /// </summary>
        public int BoundCount { get; set; }

        /// <summary>
        /// Gets the number of children that are currently selected for checkout.
        /// </summary>
        public int SelectedCount { get; set; }

        /// <summary>
        /// Gets the number of children that would be superseded if the client selects to
        /// skip uploading them to their working copy folder, and instead copies them out.
        /// </summary>
        public int SupersededCount { get; set; }
    }
}
