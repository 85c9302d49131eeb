/*
 * Defines an empty fault type with only a parameterless constructor.
 */
namespace Welvidex.Opentree.WebApi
{
	public class IdentityNotFoundFault 
    {
	    public IdentityNotFoundFault()
	    {

	    }
	}
}
