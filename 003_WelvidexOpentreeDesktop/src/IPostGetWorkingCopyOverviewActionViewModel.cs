namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the post get working copy action.
    /// </summary>
    public interface IPostGetWorkingCopyOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
