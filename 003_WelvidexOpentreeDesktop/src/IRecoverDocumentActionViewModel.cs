namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the recover document action.
    /// </summary>
    public interface IRecoverDocumentActionViewModel : IOverviewActionViewModel
    {
    }
}
