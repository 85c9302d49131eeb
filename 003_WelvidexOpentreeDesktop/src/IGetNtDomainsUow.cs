using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Lists the NT domains that users may sign in from.
    /// </summary>
    public interface IGetNtDomainsUow : IUnitOfWork<GetNtDomainResponse>
    {
    }
}
