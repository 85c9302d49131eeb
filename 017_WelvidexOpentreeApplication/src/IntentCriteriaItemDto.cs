/*
 * Makes an intent item's search text from its Id, or empty text when Value is null.
 */
namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a project criteria item
    /// </summary>
    public class IntentCriteriaItemDto : AbstractCriteriaItemDto<CriteriaItemValueDto>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            if (this.Value == null)
            {
                return string.Empty;
            }

            return this.Value.Id.ToString();
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Any Id, even -1, gives non-blank text, so only a null Value is invalid.
            return !string.IsNullOrWhiteSpace(this.GetSearchValue());
        }
    }
}
