namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the copy basic folder details action.
    /// </summary>
    public interface ICopyBasicFolderDetailsOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
