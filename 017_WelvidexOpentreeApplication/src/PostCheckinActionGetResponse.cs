namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Tells the client where the document now lives after check-in.
    /// </summary>
    public class PostCheckinActionGetResponse
    {
        /// <summary>
        /// Gets the document path (actual download path if switching direct store on).
        /// </summary>
        public string LocalPath { get; set; }

        /// <summary>
        /// Gets a value indicating whether direct store has just switched from off to on.
        /// </summary>
        public bool IsDirectStore { get; set; }
    }
}
