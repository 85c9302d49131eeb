/*
 * Sends an Availability value to a search as its underlying integer in invariant text; every value
 * passes validation.
 */
using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an availability criteria
    /// </summary>
    public class AvailabilityCriteriaItemDto : AbstractCriteriaItemDto<Availability>
    {
        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            // The int cast yields the enum's number rather than its name.
            return Convert.ToString((int)this.Value, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            return true;
        }
    }
}
