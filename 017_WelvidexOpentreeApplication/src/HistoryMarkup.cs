namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Review markup, carried as base-64 text together with its file name.
    /// </summary>
    public class HistoryMarkup
    {
        /// <summary>
        /// Gets the number of times this document has passed through
        /// the review route.
        /// 
        /// Usually 1, when this review is the only review this document
        /// has ever been through.
        /// </summary>
        public int VersionCount { get; set; }

        /// <summary>
        /// Gets the name of the markup document.
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets the markup document itself, encoded as a base-64 string.
        /// 
        /// Supported formats are DWF and PDF.
        /// </summary>
        public string Markup { get; set; }
    }
}
