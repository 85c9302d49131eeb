namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the edit folder details action.
    /// </summary>
    public interface IEditFolderDetailsOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
