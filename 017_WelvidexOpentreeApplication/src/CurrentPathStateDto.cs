/*
 * Holds the authorised operations and two favourite flags; AuthorisedOperations is created up
 * front, so it starts non-null.
 */
namespace Welvidex.Opentree.Application;

public class CurrentPathStateDto
{
    public NavigationAuthorisationDto AuthorisedOperations { get; set; } = new NavigationAuthorisationDto();
    public bool SupportsFavourite { get; set; }
    public bool IsFavourite { get; set; }
}
