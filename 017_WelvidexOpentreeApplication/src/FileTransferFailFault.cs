namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because an unknown problem has occurred while attempting to download
    /// a file during the check out process.
    /// </summary>

    public class FileTransferFailFault
    {
    }
}
