namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the get document checkout clientside details action.
    /// </summary>
    public interface IGetDocumentCheckoutClientsideDetailsOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
