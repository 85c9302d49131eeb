namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report document validation errors action post.
    /// </summary>
    public interface IReportDocumentValidationErrorsActionPostUow : IUnitOfWork
    {
    }
}
