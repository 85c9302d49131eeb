namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault for when a failed attempt at setting the favourites state occurs
    /// as its already in that state
    /// </summary>
    public class UserFavouriteStateAlreadySetFault
    {
    }
}
