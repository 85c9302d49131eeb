/*
 * Search text with each single quote doubled; a blank or null Value is invalid.
 */
namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a text criteria item
    /// </summary>
    public class TextCriteriaItemDto : AbstractCriteriaItemDto<string>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // Example: O'Brien becomes O''Brien; a null Value throws here.
            return this.Value.Replace("'", "''");
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            return !string.IsNullOrWhiteSpace(this.Value);
        }
    }
}
