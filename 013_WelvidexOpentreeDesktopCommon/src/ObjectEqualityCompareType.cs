namespace Welvidex.Opentree.Desktop.Common
{
    /// <summary>
    /// How ObjectEqualityConverter compares its two values.
    /// </summary>
    public enum ObjectEqualityCompareType
    {
        EqualTo,
        NotEqualTo,
        LessThan,
        GreaterThan,
        LessThanOrEqualTo,
        GreaterThanOrEqualTo
    }
}
