namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Contract for updating a numbering name
    /// </summary>
    public class RenameNumberingRequest
    {
        /// <summary>
        /// The new name replacing the current one.
        /// </summary>
        public string Name { get; set; }
    }
}
