using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: update folder keywords action get.
    /// </summary>
    public interface IUpdateFolderKeywordsActionGetUow : IUnitOfWork<UpdateFolderKeywordsActionGetResponse>
    {
    }
}
