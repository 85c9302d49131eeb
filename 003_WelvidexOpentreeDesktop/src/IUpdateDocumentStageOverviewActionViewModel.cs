namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the update document stage action.
    /// </summary>
    public interface IUpdateDocumentStageOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
