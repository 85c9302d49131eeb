namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault where the new set name is invalid
    /// </summary>
    public class InvalidSetNameFault
    {
    }
}
