namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Overview step of the create from template action.
    /// </summary>
    public interface ICreateFromTemplateOverviewActionViewModel : IOverviewActionViewModel
    {
    }
}
