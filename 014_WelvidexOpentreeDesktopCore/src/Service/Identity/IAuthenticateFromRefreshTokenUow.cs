namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Signs in with a stored refresh token.
    /// </summary>
    public interface IAuthenticateFromRefreshTokenUow : IUnitOfWork<IClusterIdentityElement>
    {
    }
}
