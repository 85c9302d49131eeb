namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Fault for when a search name is required
    /// </summary>
    public class SavedSearchNameRequiredFault
    {
    }
}
