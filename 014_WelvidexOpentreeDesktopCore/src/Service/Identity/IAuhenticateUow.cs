namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Signs in with credentials.
    /// </summary>
    public interface IAuhenticateUow : IUnitOfWork<IClusterIdentityElement>
    {
    }
}
