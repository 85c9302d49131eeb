namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the validate recover document action.
    /// </summary>
    public interface IValidateRecoverDocumentActionViewModel : IOverviewActionViewModel
    {
    }
}
