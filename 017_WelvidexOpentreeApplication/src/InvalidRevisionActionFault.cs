namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because a revision action is not valid.
    /// </summary>
    public class InvalidRevisionActionFault
    {
    }
}
