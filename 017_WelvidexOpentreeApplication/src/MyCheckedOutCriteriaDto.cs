namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents an my checkedout criteria
    /// </summary>
    public class MyCheckedOutCriteriaDto : InstanceCriteriaDto
    {
    }
}
