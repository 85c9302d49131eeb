using System;

namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a date time criteria item
    /// </summary>
    public class DateTimeCriteriaItemDto : AbstractCriteriaItemDto<DateTime?>
    {
        /// <summary>
        /// Gets the string contents for a between operators fragment
        /// </summary>
        public string BetweenFragment
        {
            get
            {
                // A null date produces no fragment rather than throwing.
                if (this.Value.HasValue)
                {
                    DateTime date1 = this.Value.Value.Date;
                    // The upper bound is midnight of the following day, which covers the whole
                    // calendar day. For example, 5 March gives a range from midnight on 5 March to
                    // midnight on 6 March, in ticks.
                    DateTime date2 = this.Value.Value.Date.AddDays(1);
                    // The bounds are raw ticks, so the comparison target must also be stored as
                    // ticks.
                    return $"BETWEEN {date1.Ticks} AND {date2.Ticks}";
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the search value and formats it into a specific culture format
        /// </summary>
        /// <param name="daysOffset">Provided when calling for a between search to add an offset to the date(e.g more than, less than include the day less or more)</param>
        /// <returns>A string containing the search value formatted</returns>
        public string GetSearchValue(int daysOffset)
        {
            // Unlike BetweenFragment, this keeps the time of day. An offset of 1 moves the moment
            // forward by exactly 24 hours before it is converted to ticks.
            return !this.Value.HasValue ? string.Empty : Convert.ToString(this.Value.Value.AddDays(daysOffset).Ticks, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <inheritdoc/>
        public override string GetSearchValue()
        {
            return this.GetSearchValue(0);
        }

        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Only a missing date is rejected, and DateTime.MinValue still counts as valid.
            return this.Value.HasValue;
        }
    }
}
