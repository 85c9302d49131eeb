/*
 * Kinds of item a user can favourite: folders or sets.
 */
namespace Welvidex.Opentree.Application
{
    public enum UserFavouriteTypeDto
    {
        Folder, Set
    }
}
