namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the discard changes action.
    /// </summary>
    public interface IDiscardChangesActionViewModel : IOverviewActionViewModel
    {
    }
}
