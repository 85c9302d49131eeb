namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The workflow category's entry for the stages page.
    /// </summary>
    public interface IStagesMenuItemViewModel : IMenuItemViewModel
    {
    }
}
