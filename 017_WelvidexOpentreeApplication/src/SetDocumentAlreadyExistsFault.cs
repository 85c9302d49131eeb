namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents fault information for when a set already exists
    /// </summary>
    public class SetDocumentAlreadyExistsFault
    {
        /// <summary>
        /// Gets or sets set id of the new set that was created
        /// </summary>
        public long SetId { get; set; }

        /// <summary>
        /// Gets or sets the history id of the locked document that caused the fault to be sent
        /// </summary>
        public long DocumentHistoryId { get; set; }
    }
}
