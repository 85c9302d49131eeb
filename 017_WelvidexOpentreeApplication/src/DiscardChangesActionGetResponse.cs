namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Tells the client where the working file lives once changes have been discarded.
    /// </summary>
    public class DiscardChangesActionGetResponse
    {
        /// <summary>
        /// Gets the working folder path (actual download path if switching direct store on).
        /// </summary>
        public string LocalPath { get; set; }

        /// <summary>
        /// Gets a value indicating whether direct store has just switched from off to on.
        /// </summary>
        public bool IsDirectStore { get; set; }
    }
}
