namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a created criteria
    /// </summary>
    public class CreatedCriteriaDto : InstanceCriteriaDto
    {
    }
}
