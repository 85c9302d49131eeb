namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: post checkout action.
    /// </summary>
    public interface IPostCheckoutActionUow : IUnitOfWork
    {
    }
}
