namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an avaliability criteria
    /// </summary>
    public class AvailabilityCriteriaDto : InstanceCriteriaDto
    {
    }
}
