using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: update document keywords action get.
    /// </summary>
    public interface IUpdateDocumentKeywordsActionGetUow : IUnitOfWork<UpdateDocumentKeywordsActionGetResponse>
    {
    }
}
