/*
 * Maps a selected user to search text via its Id, with -1 standing for no user in both formatting
 * and validation.
 */
using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a user criteria item
    /// </summary>
    public class UserCriteriaItemDto : AbstractCriteriaItemDto<CriteriaItemValueDto>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // Id 7 gives "7"; a null Value gives "-1".
            return Convert.ToString(this.Value?.Id ?? -1, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            return this.Value != null && this.Value.Id != -1;
        }
    }
}
