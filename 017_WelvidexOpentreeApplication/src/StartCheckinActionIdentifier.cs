namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="StartCheckinAction"/>.
    /// </summary>
    public class StartCheckinActionIdentifier : IActionIdentifier
    {

    }
}
