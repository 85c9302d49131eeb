namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: cancel user task.
    /// </summary>
    public interface ICancelUserTaskUow : IUnitOfWork
    {
    }
}
