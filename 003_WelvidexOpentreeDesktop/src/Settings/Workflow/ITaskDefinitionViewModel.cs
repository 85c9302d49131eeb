using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop.Settings.Workflow
{
    /// <summary>
    /// A task of a workflow stage as the settings show it. Each kind is registered under its task
    /// identifier's type name.
    /// </summary>
    public interface ITaskDefinitionViewModel : IViewModel
    {
        /// <summary>
        /// The name shown for the task.
        /// </summary>
        string Name { get; set; }
    }

    public interface ICopyToTaskDefinitionViewModel : ITaskDefinitionViewModel
    {
    }

    public interface ICreateFromCopyToTaskDefinitionViewModel : ITaskDefinitionViewModel
    {
    }

    public interface IRequestReviewTaskIdentifierViewModel : ITaskDefinitionViewModel
    {
    }

    public interface IReviewTaskIdentifierViewModel : ITaskDefinitionViewModel
    {
    }

    public interface IReviseTaskDefinitionViewModel : ITaskDefinitionViewModel
    {
    }

    public interface IUpdateStageTaskDefinitionViewModel : ITaskDefinitionViewModel
    {
    }
}
