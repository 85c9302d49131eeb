namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria item value
    /// </summary>
    public class CriteriaItemValueDto
    {
        /// <summary>
        /// Gets or sets the name of the criteria item
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the id of the criteria item
        /// </summary>
        public long Id { get; set; }
    }
}
