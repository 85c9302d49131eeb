namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container
    /// </summary>
    public abstract class CriteriaContainerDto : ICriteriaContainer
    {
        /// <summary>
        /// Gets or sets the visibility by default of the criteria
        /// </summary>
        public bool VisibleByDefault { get; set; } = true;

        /// <summary>
        /// Gets or sets the criteria item in the container
        /// </summary>
        public ICriteriaItem CriteriaItem { get; set; }

        /// <inheritdoc />
        public bool HasValidSearchValue()
        {
            // A container without an item is never searchable, and the null check keeps the item's
            // own validation from being called on null.
            return this.CriteriaItem != null && this.CriteriaItem.HasValidSearchValue();
        }
    }
}
