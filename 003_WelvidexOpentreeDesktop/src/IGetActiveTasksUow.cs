using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get active tasks.
    /// </summary>
    public interface IGetActiveTasksUow : IUnitOfWork<GetUserTasksResponse>
    {
    }
}
