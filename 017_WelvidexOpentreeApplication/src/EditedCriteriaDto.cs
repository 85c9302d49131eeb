namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an edited criteria
    /// </summary>
    public class EditedCriteriaDto : InstanceCriteriaDto
    {
    }
}
