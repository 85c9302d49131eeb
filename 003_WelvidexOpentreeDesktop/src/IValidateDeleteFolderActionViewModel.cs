namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the validate delete folder action.
    /// </summary>
    public interface IValidateDeleteFolderActionViewModel : IOverviewActionViewModel
    {
    }
}
