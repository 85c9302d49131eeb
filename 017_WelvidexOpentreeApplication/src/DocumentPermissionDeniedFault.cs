namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because the current user does not have permissions on the
    /// document, folder, project etc.
    /// </summary>
    public class DocumentPermissionDeniedFault
    {
    }
}
