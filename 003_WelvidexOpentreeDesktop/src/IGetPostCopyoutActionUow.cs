using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get post copyout action.
    /// </summary>
    public interface IGetPostCopyoutActionUow : IUnitOfWork<PostCopyoutActionGetResponse>
    {
    }
}
