/*
 * Gives an IDL group item's search text as its Id in invariant culture; no value becomes -1, and
 * HasValidSearchValue rejects both null and -1.
 */
using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a folder criteria item
    /// </summary>
    public class IDLGroupCriteriaItemDto : AbstractCriteriaItemDto<CriteriaItemValueDto>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // Example: Id 42 gives "42".
            return Convert.ToString(this.Value?.Id ?? -1, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            return this.Value != null && this.Value.Id != -1;
        }
    }
}
