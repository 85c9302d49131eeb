namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select import intents.
    /// </summary>
    public interface IPostSelectImportIntentsUow : IUnitOfWork
    {
    }
}
