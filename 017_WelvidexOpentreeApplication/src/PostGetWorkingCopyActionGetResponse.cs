namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Describes the result of getting a working copy. When NoTransferRequired is true, the client
    /// copies no file.
    /// </summary>
    public class PostGetWorkingCopyActionGetResponse
    {
        /// <summary>
        /// Gets the document checkout destination path.
        /// NOTE: will be required until the settings can be managed by .NET.
        /// 
        /// Specifies either a copyout direct store forlder or a local download folder.
        /// </summary>
        public string DownloadPath { get; set; }

        /// <summary>
        /// Gets the destination path.
        /// </summary>
        public string Destination { get; set; }

        /// <summary>
        /// Gets a value indicating whether there is/was no change to transfer, e.g. 
        /// existing working copy or copyourt of existing (non-full) doc.
        /// </summary>
        public bool NoTransferRequired { get; set; }
    }
}
