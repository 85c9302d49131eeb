namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the copy to document action.
    /// </summary>
    public interface ICopyToDocumentOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
