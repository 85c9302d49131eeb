namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the edit folder action.
    /// </summary>
    public interface IEditFolderActionViewModel : IOverviewActionViewModel
    {
    }
}
