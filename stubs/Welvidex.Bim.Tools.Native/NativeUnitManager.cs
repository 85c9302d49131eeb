// Stand-in for the native unit manager (UnitManager, VisualUnit) of the native unit and translation
// library, which can't be had. It loads no unit settings: every visual unit shows its values in
// the SI unit, as decimals, with a metrics factor of 1. The formatting and parsing themselves are
// the interop layer's own (ModuleGlobals' managed helpers).
using System.Collections.Generic;

namespace Welvidex.Bim.Tools.Native
{
    public sealed class NativeVisualUnit
    {
        public VisualUnitType Type { get; set; }
        public UnitType UnitType { get; set; }
        public UnitFormat Format { get; set; } = UnitFormat.UF_Decimal;
        public int Precision { get; set; }
        public string ScaleName { get; set; } = string.Empty;
        public double MetricsFactor { get; set; } = 1.0;
        public bool RemoveTrailingZeros { get; set; } = true;
    }

    public sealed class NativeUnitManager
    {
        private readonly Dictionary<VisualUnitType, NativeVisualUnit> units = new Dictionary<VisualUnitType, NativeVisualUnit>();

        public static NativeUnitManager Instance { get; } = new NativeUnitManager();

        public NativeVisualUnit GetVisualUnit(VisualUnitType type)
        {
            lock (units)
            {
                if (!units.TryGetValue(type, out var unit))
                {
                    bool distance = type == VisualUnitType.Chainage || type == VisualUnitType.Length;
                    unit = new NativeVisualUnit
                    {
                        Type = type,
                        UnitType = distance ? UnitType.Distance : UnitType.None,
                        Precision = distance ? 3 : type == VisualUnitType.Int ? 0 : 2,
                        ScaleName = distance ? "m" : string.Empty
                    };
                    units[type] = unit;
                }
                return unit;
            }
        }
    }
}
