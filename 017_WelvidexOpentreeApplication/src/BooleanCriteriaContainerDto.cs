namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria container for Boolean criteria types
    /// </summary>
    public class BooleanCriteriaContainerDto : CriteriaContainerDto
    {
    }
}
