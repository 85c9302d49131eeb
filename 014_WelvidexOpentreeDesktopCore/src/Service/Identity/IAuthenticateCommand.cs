namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Signs in with credentials and builds the signed-in identity.
    /// </summary>
    public interface IAuthenticateCommand : ICommand<IClusterIdentityElement>
    {
    }
}
