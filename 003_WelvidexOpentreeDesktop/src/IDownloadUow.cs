namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: download.
    /// </summary>
    public interface IDownloadUow : IUnitOfWork
    {
    }
}
