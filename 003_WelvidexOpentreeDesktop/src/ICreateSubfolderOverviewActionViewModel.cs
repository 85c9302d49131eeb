namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the create subfolder action.
    /// </summary>
    public interface ICreateSubfolderOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
