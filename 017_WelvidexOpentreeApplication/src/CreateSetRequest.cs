namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a request to pass data required to create a set
    /// </summary>
    public class CreateSetRequest
    {
        /// <summary>
        /// Gets or sets the name of the set
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description of the set
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the folder id of the folder the set should be created in
        /// </summary>
        public long FolderId { get; set; }
    }
}
