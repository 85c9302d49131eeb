using Welvidex.Opentree.Application;

namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// Unit of work: navigate to favourite.
    /// </summary>
    public interface INavigateToFavouriteUow : IUnitOfWork<NavigateToResponse>
    {
    }
}
