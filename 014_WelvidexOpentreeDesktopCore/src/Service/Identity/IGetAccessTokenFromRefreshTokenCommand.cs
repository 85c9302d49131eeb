namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Gets new tokens for a refresh token from the identity service.
    /// </summary>
    public interface IGetAccessTokenFromRefreshTokenCommand : ICommand<(string AccessToken, string RefreshToken)>
    {
    }
}
