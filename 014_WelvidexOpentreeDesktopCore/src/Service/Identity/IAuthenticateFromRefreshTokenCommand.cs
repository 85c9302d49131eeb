namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Signs in with a refresh token and builds the signed-in identity.
    /// </summary>
    public interface IAuthenticateFromRefreshTokenCommand : ICommand<IClusterIdentityElement>
    {
    }
}
