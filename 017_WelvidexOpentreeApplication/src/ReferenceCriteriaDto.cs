namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a Reference criteria
    /// </summary>
    public class ReferenceCriteriaDto : InstanceCriteriaDto
    {
    }
}
