namespace Welvidex.Opentree
{
    /// <summary>
    /// The common settings of the program: company, product, client, service and service bus elements.
    /// </summary>
    public interface ICoreModel : IAbstractModel<ICoreElement>
    {
    }
}
