using Welvidex.Opentree.Identity;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Lists the teams, with every user and right they may be given.
    /// </summary>
    public interface IGetTeamsUow : IUnitOfWork<GetTeamsResponse>
    {
    }
}
