namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a selectedor criteria item
    /// </summary>
    public class SelectedOrCriteriaItemDto : AbstractCriteriaItemDto<bool>
    {
        /// <inheritdoc/>
        public override bool HasValidSearchValue()
        {
            // Always valid, so either boolean state is searchable.
            return true;
        }
    }
}
