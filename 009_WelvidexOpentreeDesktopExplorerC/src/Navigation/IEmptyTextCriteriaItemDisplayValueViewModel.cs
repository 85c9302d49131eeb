using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.ExplorerControl.Navigation
{
    /// <summary>
    /// What a criteria item or a picker entry shows; without a value it shows a prompt.
    /// </summary>
    public interface IEmptyTextCriteriaItemDisplayValueViewModel : IViewModel
    {
    }

    /// <summary>
    /// The back, forward and parent history of the saved search tree.
    /// </summary>
    public interface ISearchNavigationHistoryViewModel : INavigationHistoryViewModel
    {
    }
}
