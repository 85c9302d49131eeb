namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a deleted criteria
    /// </summary>
    public class DeletedCriteriaDto : InstanceCriteriaDto
    {
    }
}
