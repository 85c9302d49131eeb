using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get document keywords.
    /// </summary>
    public interface IGetDocumentKeywordsUow : IUnitOfWork<GetDocumentKeywordsResponse>
    {
    }
}
