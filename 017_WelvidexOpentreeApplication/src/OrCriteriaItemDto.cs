namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an or criteria item
    /// </summary>
    public class OrCriteriaItemDto : AbstractCriteriaItemDto<bool>
    {
        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Always valid, so an Or item never removes its container from the search.
            return true;
        }
    }
}
