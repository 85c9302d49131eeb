namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the update document references action.
    /// </summary>
    public interface IUpdateDocumentReferencesOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
