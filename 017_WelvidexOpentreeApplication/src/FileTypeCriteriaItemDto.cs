/*
 * Represents a chosen file type by its Id for searching; a missing value is sent as -1, which
 * HasValidSearchValue treats as unset.
 */
using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a file type criteria item
    /// </summary>
    public class FileTypeCriteriaItemDto : AbstractCriteriaItemDto<CriteriaItemValueDto>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // A null Value yields "-1".
            return Convert.ToString(this.Value?.Id ?? -1, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            return this.Value != null && this.Value.Id != -1;
        }
    }
}
