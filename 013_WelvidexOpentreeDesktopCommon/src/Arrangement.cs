namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// How a status message lays out its indicator and text.
    /// </summary>
    public enum Arrangement
    {
        IndicatorFirst,
        Row,
        Horizontal
    }
}
