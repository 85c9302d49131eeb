namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Gives the working folder path after a copy-out.
    /// </summary>
    public class PostCopyoutActionGetResponse
    {
        /// <summary>
        /// Gets the working folder path (actual download path if switching direct store on).
        /// </summary>
        public string LocalPath { get; set; }
    }
}
