namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the post checkin action.
    /// </summary>
    public interface IPostCheckinOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
