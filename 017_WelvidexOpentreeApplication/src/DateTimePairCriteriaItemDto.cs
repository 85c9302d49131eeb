namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a date time criteria item
    /// </summary>
    public class DateTimePairCriteriaItemDto : AbstractCriteriaItemDto<DateTimePairDto>
    {
        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Both dates must be set, and a null Value or a null item throws instead of returning
            // false.
            return this.Value.DateTime1.HasValidSearchValue() && this.Value.DateTime2.HasValidSearchValue();
        }
    }
}
