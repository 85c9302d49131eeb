using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// Display entry for a picker value.
    /// </summary>
    public interface ITextCriteriaItemDisplayValueViewModel : IEmptyTextCriteriaItemDisplayValueViewModel
    {
        /// <summary>
        /// Holds the raw value; DisplayName may differ from its text.
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// Specify a different display name as a string from the <see cref="Value"/> itself.
        /// </summary>
        public string DisplayName { get; }
    }
}
