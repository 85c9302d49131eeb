namespace Welvidex.Opentree.Desktop.Common
{
    public enum IndicatorSize
    {
        Default,
        Small
    }
}
