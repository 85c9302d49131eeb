namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the get document checkin clientside details action.
    /// </summary>
    public interface IGetDocumentCheckinClientsideDetailsActionViewModel : IOverviewActionViewModel
    {
    }
}
