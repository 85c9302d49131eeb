namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the get document clientside details action.
    /// </summary>
    public interface IGetDocumentClientsideDetailsOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
