namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault where the chosen stage name is already in use
    /// </summary>
    public class StageNameAlreadyInUseFault
    {
    }
}
