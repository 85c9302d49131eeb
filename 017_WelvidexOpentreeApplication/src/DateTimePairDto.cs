namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a date time pair criteria item
    /// </summary>
    public class DateTimePairDto
    {
        /// <summary>
        /// Gets the first DateTimeCriteriaItem
        /// </summary>
        public DateTimeCriteriaItemDto DateTime1 { get; set; }

        /// <summary>
        /// Gets the second DateTimeCriteriaItem
        /// </summary>
        public DateTimeCriteriaItemDto DateTime2 { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimePairDto"/> class
        /// </summary>
        /// <param name="dateTime1">A <see cref="DateTimeCriteriaItemDto"/></param>
        /// <param name="dateTime2">A <see cref="DateTimeCriteriaItemDto"/></param>
        public DateTimePairDto(DateTimeCriteriaItemDto dateTime1, DateTimeCriteriaItemDto dateTime2)
        {
            // Null is not checked here, so the pair criteria item dereferences both items without
            // a guard.
            this.DateTime1 = dateTime1;
            this.DateTime2 = dateTime2;
        }
    }
}
