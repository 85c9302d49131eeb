/*
 * Result of GetFileAvailability's probes; None means a read-write open succeeded.
 */
namespace Welvidex.Opentree
{
    public enum FileAvailability
    {
        None,
        Read,
        ReadWrite,
        FileNotFound
    }
}
