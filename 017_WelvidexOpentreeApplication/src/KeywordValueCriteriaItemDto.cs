/*
 * Reduces a keyword's chosen defined value to its Id as invariant text; with no value the text is
 * -1, and validation fails.
 */
using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a keyword value criteria item
    /// </summary>
    public class KeywordValueCriteriaItemDto : AbstractCriteriaItemDto<CriteriaItemValueDto>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // Id 15 gives "15"; a null Value gives "-1".
            return Convert.ToString(this.Value != null ? this.Value.Id : -1, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            return this.Value != null && this.Value.Id != -1;
        }
    }
}
