namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a path criteria item
    /// </summary>
    public class PathCriteriaItemDto : AbstractCriteriaItemDto<PathCriteriaItemValueDto>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // The path is carried in Value, not in the search string.
            return string.Empty;
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Always valid, even when Value is null.
            return true;
        }
    }
}
