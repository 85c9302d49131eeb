namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Step of the recover folder action.
    /// </summary>
    public interface IRecoverFolderActionViewModel : IOverviewActionViewModel
    {
    }
}
