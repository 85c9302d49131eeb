namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because of incorrect local file information.
    /// </summary>
    public class LocalFileInfoMissingFault
    {
    }
}
