namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the purge folder action.
    /// </summary>
    public interface IPurgeFolderActionViewModel : IOverviewActionViewModel
    {
    }
}
