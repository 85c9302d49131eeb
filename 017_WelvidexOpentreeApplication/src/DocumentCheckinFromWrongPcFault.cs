namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring due to attempting to check in to a workstation that no
    /// document is checked out to.
    /// </summary>
    public class DocumentCheckinFromWrongPcFault
    {
    }
}
