namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a rejected criteria
    /// </summary>
    public class RejectedCriteriaDto : CriteriaDto
    {
    }
}
