/*
 * Converts the selected numbering system's Id to invariant text, falling back to -1 when nothing
 * is selected.
 */
using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a numbering system criteria item
    /// </summary>
    public class NumberingSystemCriteriaItemDto : AbstractCriteriaItemDto<CriteriaItemValueDto>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            return Convert.ToString(this.Value?.Id ?? -1, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Id -1 counts as no selection, matching the fallback in GetSearchValue.
            return this.Value != null && this.Value.Id != -1;
        }
    }
}
