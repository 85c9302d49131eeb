namespace Welvidex.Opentree.Desktop
{
    /// <summary>
    /// IOC constructor argument.
    /// </summary>
    internal class CopyContextMenuIdentifier
    {
    }
}
