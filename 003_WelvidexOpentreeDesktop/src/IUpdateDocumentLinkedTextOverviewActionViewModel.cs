namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the update document linked text action.
    /// </summary>
    public interface IUpdateDocumentLinkedTextOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
