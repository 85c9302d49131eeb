/*
 * Lock levels a file check reports; None means no lock was found.
 */
namespace Internal.Build.Common
{
    public enum FileAvailability
    {
        None,
        Read,
        ReadWrite,
        FileNotFound
    }
}
