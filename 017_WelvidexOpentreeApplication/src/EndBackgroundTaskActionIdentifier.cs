namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an action identifier for the <see cref="EndBackgroundTaskAction"/>.
    /// </summary>
    public class EndBackgroundTaskActionIdentifier : IActionIdentifier
    {

    }
}
