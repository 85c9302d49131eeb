namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the open document action.
    /// </summary>
    public interface IOpenDocumentOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
