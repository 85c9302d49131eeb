namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// The target after check-out. Destination and DownloadPath are both sent; IsDirectStore says
    /// which kind of folder Destination is.
    /// </summary>
    public class PostCheckoutActionGetResponse
    {
        /// <summary>
        /// Gets the document checkout destination path.
        /// NOTE: will be required until the settings can be managed by .NET.
        /// 
        /// Specifies either a copyout direct store forlder or a local download folder.
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// Gets a value indicating whether direct store is enabled.
        /// </summary>
        public bool IsDirectStore { get; set; }

        /// <summary>
        /// Gets a value indicating the destination for non-direct-store checkouts.
        /// </summary>
        public string DownloadPath { get; set; }
    }
}
