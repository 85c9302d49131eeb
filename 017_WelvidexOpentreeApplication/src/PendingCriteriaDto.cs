namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a pending setup criteria
    /// </summary>
    public class PendingCriteriaDto : CriteriaDto
    {
    }
}
