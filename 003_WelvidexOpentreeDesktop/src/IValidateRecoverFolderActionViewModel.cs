namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the validate recover folder action.
    /// </summary>
    public interface IValidateRecoverFolderActionViewModel : IOverviewActionViewModel
    {
    }
}
