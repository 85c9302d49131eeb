namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post copyout action.
    /// </summary>
    public interface IPostCopyoutActionUow : IUnitOfWork
    {
    }
}
