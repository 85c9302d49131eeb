namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Removes a folder or document from the signed-in user's favourites.
    /// </summary>
    public interface IRemoveFavouritesUow : IUnitOfWork
    {
    }
}
