namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// The edge or corner a resize grip drags.
    /// </summary>
    public enum ResizeDirection
    {
        Right,
        NorthEast,
        NorthWest,
        SouthEast,
        SouthWest
    }
}
