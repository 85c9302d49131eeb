namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Fault raised when the user account cannot be found.
    /// </summary>
    public class UserAccountNotFoundFault
    {
    }
}
