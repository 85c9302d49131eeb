namespace Welvidex.Opentree.Desktop.Core.Service.Identity
{
    /// <summary>
    /// Finds the trusted domain identity provider of a domain.
    /// </summary>
    public interface IGetTrustedDomainProviderCommand : ICommand<TrustedDomainIdentityProviderDto>
    {
    }
}
