namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Transfer data object for outlook folder
    /// </summary>
    public class OutlookFolderDto
    {
        /// <summary>
        /// Gets or sets the intent id.
        /// </summary>
        /// <value>
        /// The intent id.
        /// </value>
        public long IntentId { get; set; }

        /// <summary>
        /// Gets or sets the intent path
        /// </summary>
        /// <value>
        /// The intent path.
        /// </value>
        public string IntentPath { get; set; }

        /// <summary>
        /// Gets or sets the ift id.
        /// </summary>
        /// <value>
        /// The ift id.
        /// </value>
        public long IftId { get; set; }

        /// <summary>
        /// Gets or sets the instance id.
        /// </summary>
        /// <value>
        /// The instance id.
        /// </value>
        public long InstanceId { get; set; }

        /// <summary>
        /// Gets or sets the folder id.
        /// </summary>
        /// <value>
        /// The folder id.
        /// </value>
        public long FolderId { get; set; }

        /// <summary>
        /// Gets or sets the dms path.
        /// </summary>
        /// <value>
        /// The dms path.
        /// </value>
        public string DmsPath { get; set; }
    }
}
