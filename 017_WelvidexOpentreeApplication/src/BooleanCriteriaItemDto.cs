namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a boolean criteria item
    /// </summary>
    public class BooleanCriteriaItemDto : AbstractCriteriaItemDto<bool>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // The boolean is sent as 1 or 0 rather than as True or False.
            return this.Value ? "1" : "0";
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Both false and true are valid searches, so an unset value still searches on false.
            return true;
        }
    }
}
