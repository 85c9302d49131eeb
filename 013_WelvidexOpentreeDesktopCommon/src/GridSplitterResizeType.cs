namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// What a panel does when its splitter takes it to its minimum width.
    /// </summary>
    public enum GridSplitterResizeType
    {
        Ignore,
        CollapsedAtMinWidth,
        StayOpenAtMinWidth
    }
}
