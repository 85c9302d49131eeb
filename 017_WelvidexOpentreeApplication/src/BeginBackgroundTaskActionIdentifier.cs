namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="BeginBackgroundTaskAction"/>.
    /// </summary>
    public class BeginBackgroundTaskActionIdentifier : IActionIdentifier
    {

    }
}
