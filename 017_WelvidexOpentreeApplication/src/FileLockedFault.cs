namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// A file within the file transfer failed because it was locked
    /// </summary>
    public class FileLockedFault
    {
    }
}
