namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the basic folder details action.
    /// </summary>
    public interface IBasicFolderDetailsOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
