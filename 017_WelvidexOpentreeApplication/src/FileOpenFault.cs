namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because a file could not be opened in the store.
    /// </summary>
    public class FileOpenFault
    {
    }
}
