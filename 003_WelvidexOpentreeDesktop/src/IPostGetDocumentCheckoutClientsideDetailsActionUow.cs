namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post get document checkout clientside details action.
    /// </summary>
    public interface IPostGetDocumentCheckoutClientsideDetailsActionUow : IUnitOfWork
    {
    }
}
