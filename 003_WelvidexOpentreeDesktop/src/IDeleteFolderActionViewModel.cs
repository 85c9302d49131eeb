namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the delete folder action.
    /// </summary>
    public interface IDeleteFolderActionViewModel : IOverviewActionViewModel
    {
    }
}
