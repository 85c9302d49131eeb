namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Message object for a request to create a user file in open tree
    /// </summary>
    public class CreateUserFileRequest
    {
        /// <summary>
        /// Gets or sets uniqueId of the instance
        /// </summary>
        public long InstanceId { get; set; }

        /// <summary>
        /// Gets or sets uniqueId of the folder
        /// </summary>
        public long FolderId { get; set; }

        /// <summary>
        /// Gets or sets the filename of the user file
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Gets or sets the file size of the user file
        /// </summary>
        public long FileSize { get; set; }

        /// <summary>
        /// Gets or sets the md5 of the user file
        /// </summary>
        public string MD5 { get; set; }
    }
}
