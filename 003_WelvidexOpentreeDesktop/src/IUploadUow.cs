namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: upload.
    /// </summary>
    public interface IUploadUow : IUnitOfWork
    {
    }
}
