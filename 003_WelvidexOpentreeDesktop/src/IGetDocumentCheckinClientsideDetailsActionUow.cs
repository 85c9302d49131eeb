using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get document checkin clientside details action.
    /// </summary>
    public interface IGetDocumentCheckinClientsideDetailsActionUow : IUnitOfWork<GetDocumentCheckinClientsideDetailsActionResponse>
    {
    }
}
