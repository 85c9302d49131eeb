namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents a criteria dto that matches the IDL group
    /// </summary>
    public class IDLGroupCriteriaDto : CriteriaDto
    {
    }
}
