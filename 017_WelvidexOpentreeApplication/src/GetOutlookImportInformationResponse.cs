using System.Collections.Generic;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represent the response given after a successful import of information to outlook
    /// </summary>
    public class GetOutlookImportInformationResponse
    {
        /// <summary>
        /// Gets or sets the outlook folders returned by the import
        /// </summary>
        public IList<OutlookFolderDto> Folders { get; set; } = new List<OutlookFolderDto>();
    }
}
