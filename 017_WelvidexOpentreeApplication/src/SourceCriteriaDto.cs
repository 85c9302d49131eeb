namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a SourceCriteria criteria
    /// </summary>
    public class SourceCriteriaDto : InstanceCriteriaDto
    {
    }
}
