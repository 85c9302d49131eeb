/*
 * Declares a workflow task view model identified by a task identifier.
 */
using Welvidex.Opentree.Application;
using Welvidex.Opentree.Desktop.Common;

namespace Welvidex.Opentree.Desktop
{
    public interface IWorkflowTaskViewModel : IViewModel
    {
        ITaskIdentifier TaskIdentifier { get; }
    }
}
