namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post select template intent.
    /// </summary>
    public interface IPostSelectTemplateIntentUow : IUnitOfWork
    {
    }
}
