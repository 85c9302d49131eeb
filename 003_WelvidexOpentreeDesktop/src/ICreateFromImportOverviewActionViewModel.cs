namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the create from import action.
    /// </summary>
    public interface ICreateFromImportOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
