namespace Welvidex.Quatator.Identity
{
    /// <summary>
    /// Marker identifier for the ManageFolders right.
    /// </summary>
    public class ApplicationFoldersManageRightIdentifier : IRightIdentifier
    {
    }
}
