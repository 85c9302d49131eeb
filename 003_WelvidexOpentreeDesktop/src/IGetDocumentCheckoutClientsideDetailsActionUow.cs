using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get document checkout clientside details action.
    /// </summary>
    public interface IGetDocumentCheckoutClientsideDetailsActionUow : IUnitOfWork<GetDocumentCheckoutClientsideDetailsActionResponse>
    {
    }
}
