namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempting to create a duplicate document name in a folder,
    /// or saving a conflicting name when renaming.
    /// </summary>
    public class DuplicateDocumentNameFault
    {
        /// <summary>
        /// Gets or sets a value indicating whether or not the conflicting name is in the recycle bin.
        /// </summary>
        public bool RecycleBin { get; set; }
    }
}
