namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select document keyword values.
    /// </summary>
    public interface IPostSelectDocumentKeywordValuesUow : IUnitOfWork
    {
    }
}
