namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select copy folder keyword values.
    /// </summary>
    public interface IPostSelectCopyFolderKeywordValuesUow : IUnitOfWork
    {
    }
}
