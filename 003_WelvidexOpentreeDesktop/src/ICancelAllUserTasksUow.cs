namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Cancels every task the signed-in user has running.
    /// </summary>
    public interface ICancelAllUserTasksUow : IUnitOfWork
    {
    }
}
