using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get document details.
    /// </summary>
    public interface IGetDocumentDetailsUow : IUnitOfWork<GetDocumentDetailsResponse>
    {
    }
}
