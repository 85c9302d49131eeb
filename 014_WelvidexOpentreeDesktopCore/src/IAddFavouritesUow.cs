namespace Welvidex.Opentree.Desktop.Core
{
    /// <summary>
    /// Marks a folder or document as a favourite of the signed-in user.
    /// </summary>
    public interface IAddFavouritesUow : IUnitOfWork
    {
    }
}
