using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get document clientside details action.
    /// </summary>
    public interface IGetDocumentClientsideDetailsActionUow : IUnitOfWork<GetDocumentClientsideDetailsActionResponse>
    {
    }
}
