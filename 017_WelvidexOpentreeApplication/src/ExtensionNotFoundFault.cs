namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because of difficulties in retrieval of a specified extension.
    /// </summary>
    public class ExtensionNotFoundFault
    {
    }
}
