namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because a plug-in file already exists in the scan folder.
    /// </summary>
    public class FileAlreadyExistsFault
    {
    }
}
