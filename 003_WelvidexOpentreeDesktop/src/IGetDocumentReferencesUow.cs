using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get document references.
    /// </summary>
    public interface IGetDocumentReferencesUow : IUnitOfWork<GetDocumentReferencesResponse>
    {
    }
}
