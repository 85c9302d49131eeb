namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Edit page of one workflow: its stages and tasks.
    /// </summary>
    public interface IManageWorkflowViewModel : ISettingsContainerViewModel
    {
    }
}
