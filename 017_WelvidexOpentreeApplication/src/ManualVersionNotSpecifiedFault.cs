namespace Welvidex.Opentree.Application
{
    /// <summary>
    /// Represents exceptions occurring because the default manual revise version was unable to be
    /// calculated. This occurs when the filetype revision pattern has a wildcard. This usually only
    /// happens on drawings from Acad but can occur for other file types.
    /// </summary>
    public class ManualVersionNotSpecifiedFault
    {
    }
}
