namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Marker for a place a file is transferred from or to; FileTransferLocation writes and reads it with its concrete type.
    /// </summary>
    public interface IFileTransferLocation
    {
    }
}
