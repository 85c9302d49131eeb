namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: report validation errors action post.
    /// </summary>
    public interface IReportValidationErrorsActionPostUow : IUnitOfWork
    {
    }
}
