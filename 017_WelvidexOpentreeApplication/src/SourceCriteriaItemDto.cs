namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a source criteria item
    /// </summary>
    public class SourceCriteriaItemDto : AbstractCriteriaItemDto<DocumentSource>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // The source is carried in Value rather than in the search string.
            return string.Empty;
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Any enum value, including the default, counts as valid.
            return true;
        }
    }
}
