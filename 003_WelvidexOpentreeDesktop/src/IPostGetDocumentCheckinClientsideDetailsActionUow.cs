namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post get document checkin clientside details action.
    /// </summary>
    public interface IPostGetDocumentCheckinClientsideDetailsActionUow : IUnitOfWork
    {
    }
}
