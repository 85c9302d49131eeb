using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post get working copy action get.
    /// </summary>
    public interface IPostGetWorkingCopyActionGetUow : IUnitOfWork<PostGetWorkingCopyActionGetResponse>
    {
    }
}
