namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an abstract criteria item
    /// </summary>
    /// <typeparam name="T">The data type of the <see cref="AbstractCriteriaItemDto{T}.Value"/> property</typeparam>
    public abstract class AbstractCriteriaItemDto<T> : ICriteriaItem
    {
        /// <summary>
        /// Gets or sets the value of the criteria item
        /// </summary>
        public T Value { get; set; }

        /// <inheritdoc/>
        public virtual string GetSearchValue()
        {
            // Subclasses that do not override this send an empty search value, so they need their
            // own filtering.
            return string.Empty;
        }

        /// <inheritdoc />
        public abstract bool HasValidSearchValue();
    }
}
