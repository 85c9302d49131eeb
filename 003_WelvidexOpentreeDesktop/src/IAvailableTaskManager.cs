/*
 * Disposable contract with an asynchronous Initialise and a cancellable GetTasks that yields an
 * available task state.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Welvidex.Opentree.Desktop
{
    public interface IAvailableTaskManager : System.IDisposable
    {
        Task Initialise();
        Task<AvailableTaskState> GetTasks(CancellationToken cancellationToken);
    }
}
