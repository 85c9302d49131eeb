namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The settings main menu's entry that opens the workflow category.
    /// </summary>
    public interface IWorkflowCategoryOptionViewModel : ICategoryOptionViewModel
    {
    }
}
