namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Where a dialog opens.
    /// </summary>
    public enum StartupLocation
    {
        CenterOwner,
        CenterScreen,
        CenterScreenTopmost
    }
}
