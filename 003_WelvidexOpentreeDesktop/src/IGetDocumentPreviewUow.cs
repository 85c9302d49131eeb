namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: get document preview.
    /// </summary>
    public interface IGetDocumentPreviewUow : IUnitOfWork<string>
    {
    }
}
