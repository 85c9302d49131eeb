/*
 * A transition selection becomes its Id as invariant text; a null Value gives -1, which fails
 * HasValidSearchValue.
 */
using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a transition criteria item
    /// </summary>
    public class TransitionCriteriaItemDto : AbstractCriteriaItemDto<CriteriaItemValueDto>
    {
        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Value is tested for null before Id is read, so a missing selection returns false
            // instead of throwing.
            return this.Value != null && this.Value.Id != -1;
        }

        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            return Convert.ToString(this.Value?.Id ?? -1, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
