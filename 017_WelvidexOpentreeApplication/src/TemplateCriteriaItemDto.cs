/*
 * Turns a chosen template into search text from its Id, using -1 as the no-template marker that
 * validation refuses.
 */
using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a template criteria item
    /// </summary>
    public class TemplateCriteriaItemDto : AbstractCriteriaItemDto<CriteriaItemValueDto>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // Invariant culture keeps the number free of locale formatting.
            return Convert.ToString(this.Value?.Id ?? -1, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            return this.Value != null && this.Value.Id != -1;
        }
    }
}
