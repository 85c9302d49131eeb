namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select folder keyword values.
    /// </summary>
    public interface IPostSelectFolderKeywordValuesUow : IUnitOfWork
    {
    }
}
