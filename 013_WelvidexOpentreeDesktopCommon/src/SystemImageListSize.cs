namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// Which of the shell's image lists to use.
    /// </summary>
    public enum SystemImageListSize
    {
        LargeIcons,
        SmallIcons,
        Small = SmallIcons
    }
}
