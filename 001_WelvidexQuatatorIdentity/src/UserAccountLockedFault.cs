namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Fault raised when the account is locked.
    /// </summary>
    public class UserAccountLockedFault
    {
    }
}
