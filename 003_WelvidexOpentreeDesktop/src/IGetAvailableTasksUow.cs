using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get available tasks.
    /// </summary>
    public interface IGetAvailableTasksUow : IUnitOfWork<GetAvailableTasksForSelectedObjectsResponse>
    {
    }
}
