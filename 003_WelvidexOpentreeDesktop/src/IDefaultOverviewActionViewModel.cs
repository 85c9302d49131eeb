namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the default action.
    /// </summary>
    public interface IDefaultOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
