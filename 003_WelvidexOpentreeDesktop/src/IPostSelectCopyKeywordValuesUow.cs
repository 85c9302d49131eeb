namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select copy keyword values.
    /// </summary>
    public interface IPostSelectCopyKeywordValuesUow : IUnitOfWork
    {
    }
}
