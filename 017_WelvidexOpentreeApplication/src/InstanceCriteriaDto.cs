namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria that link to the instance table
    /// </summary>
    public abstract class InstanceCriteriaDto : CriteriaDto
    {
    }
}
