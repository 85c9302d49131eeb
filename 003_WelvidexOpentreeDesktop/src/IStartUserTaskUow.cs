using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: start user task.
    /// </summary>
    public interface IStartUserTaskUow : IUnitOfWork<CreateUserTaskResponse>
    {
    }
}
