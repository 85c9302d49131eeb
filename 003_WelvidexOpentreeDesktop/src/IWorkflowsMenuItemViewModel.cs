namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// The workflow category's entry for the workflows page.
    /// </summary>
    public interface IWorkflowsMenuItemViewModel : IMenuItemViewModel
    {
    }
}
