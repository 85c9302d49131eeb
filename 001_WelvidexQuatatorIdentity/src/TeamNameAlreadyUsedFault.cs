namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Fault raised when a team name is already taken.
    /// </summary>
    public class TeamNameAlreadyUsedFault
    {
    }
}
