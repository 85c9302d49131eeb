namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post get document clientside details action.
    /// </summary>
    public interface IPostGetDocumentClientsideDetailsActionUow : IUnitOfWork
    {
    }
}
