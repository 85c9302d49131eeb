using System.Globalization;
using std;
using Welvidex.Bim.Tools.Native;

namespace Welvidex.Bim.Tools.Managed
{
    /// <summary>
    /// Managed view of one native visual unit: how values of one kind are shown (scale, precision,
    /// format) and read back. Values are handed in and out in SI; the formatting and parsing are
    /// the unit helpers of ModuleGlobals.
    /// </summary>
    public unsafe class VisualUnitCs
    {
        private readonly NativeVisualUnit unit;

        internal VisualUnitCs(NativeVisualUnit unit)
        {
            this.unit = unit;
        }

        public VisualUnitTypeCs GetVisualUnitType()
        {
            return (VisualUnitTypeCs)unit.Type;
        }

        public UnitTypeCs RealUnitType()
        {
            return (UnitTypeCs)unit.UnitType;
        }

        public UnitFormatCs Format()
        {
            return (UnitFormatCs)unit.Format;
        }

        public void GetScaleName(ref string scaleName)
        {
            scaleName = unit.ScaleName;
        }

        public void GetPrecision(ref int precision)
        {
            precision = unit.Precision;
        }

        public int GetPrecision()
        {
            return unit.Precision;
        }

        public void GetMetricsFactor(ref double metricsFactor)
        {
            metricsFactor = unit.MetricsFactor;
        }

        public void SI2Decimal(double valueSI, int precision, ref string text)
        {
            text = Format(s => { double value = valueSI, factor = unit.MetricsFactor; ModuleGlobals.FormatValueWithPrecision(null, &value, precision, &factor, s, unit.RemoveTrailingZeros); });
        }

        public string SI2Decimal(double valueSI, int precision)
        {
            string text = null;
            SI2Decimal(valueSI, precision, ref text);
            return text;
        }

        public void SI2ImperialEngineering(double valueSI, int precision, ref string text)
        {
            text = Format(s => { double value = valueSI; ModuleGlobals.FormatFeetInchesDecimal(null, &value, precision, s, unit.RemoveTrailingZeros); });
        }

        public void SI2ImperialArchitectural(double valueSI, int precision, ref string text)
        {
            text = Format(s => { double value = valueSI; ModuleGlobals.FormatFeetInchesFraction(null, &value, precision, s); });
        }

        public void SI2FractionalInches(double valueSI, int precision, ref string text)
        {
            text = Format(s => { double value = valueSI; ModuleGlobals.FormatInchesFraction(null, &value, precision, s); });
        }

        /// <summary>
        /// The value in this unit's format, with the scale name after it where the format is decimal.
        /// </summary>
        public string GetStringFromSI(double valueSI)
        {
            string text = null;
            switch (Format())
            {
                case UnitFormatCs.eImperialEngineering:
                    SI2ImperialEngineering(valueSI, unit.Precision, ref text);
                    return text;
                case UnitFormatCs.eImperialArchitectural:
                    SI2ImperialArchitectural(valueSI, unit.Precision, ref text);
                    return text;
                case UnitFormatCs.eFractionalInches:
                    SI2FractionalInches(valueSI, unit.Precision, ref text);
                    return text;
            }
            return Format(s =>
            {
                double value = valueSI, factor = unit.MetricsFactor;
                StdString scaleName = default;
                scaleName.Value = unit.ScaleName;
                ModuleGlobals.FormatScaledValue(null, &value, unit.Precision, &scaleName, &factor, s, unit.RemoveTrailingZeros);
                scaleName.Destroy();
            });
        }

        /// <summary>
        /// Reads text written in this unit (a decimal, with or without the scale name; for a
        /// distance also feet and inches) as an SI value.
        /// </summary>
        public bool GetSIFromString(string text, ref double valueSI)
        {
            double valueVisualisation = 0.0;
            if (RealUnitType() != UnitTypeCs.kUnitTypeDistance)
                return ParseDecimal(text, ref valueSI, ref valueVisualisation);

            string textImperial = null;
            var inputFormat = UnitFormatCs.eDecimal;
            return ParseWhichEverFormat(text, unit.Precision, ref valueSI, ref valueVisualisation, ref textImperial, ref inputFormat);
        }

        /// <summary>
        /// Reads a decimal in this unit, the scale name allowed after it: valueVisualisation is the
        /// number as written, valueSI the same in SI.
        /// </summary>
        public bool ParseDecimal(string text, ref double valueSI, ref double valueVisualisation)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;
            text = text.Trim();
            if (unit.ScaleName.Length > 0 && text.EndsWith(unit.ScaleName))
                text = text.Substring(0, text.Length - unit.ScaleName.Length);
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out var value))
                return false;

            valueVisualisation = value;
            double factor = unit.MetricsFactor;
            ModuleGlobals.RemoveUnitScale(null, &value, &factor);
            valueSI = value;
            return true;
        }

        /// <summary>
        /// Reads a decimal, feet and inches (5' 6 1/2") or fractional inches (6 1/2"), and tells which
        /// one the text was written in; textImperial is the value written back in that format.
        /// </summary>
        public bool ParseWhichEverFormat(string text, int precision, ref double valueSI, ref double valueVisualisation, ref string textImperial, ref UnitFormatCs inputFormat)
        {
            if (ParseDecimal(text, ref valueSI, ref valueVisualisation))
            {
                inputFormat = UnitFormatCs.eDecimal;
                return true;
            }

            StdString stdText = default, visualisation = default;
            try
            {
                double value = 0.0, factor = unit.MetricsFactor;
                bool feet = text != null && text.Contains("'");
                stdText.Value = text ?? string.Empty;
                if (!(feet ? ModuleGlobals.TryFormatImperial(null, &stdText, precision, &value, &visualisation)
                           : ModuleGlobals.TryFormatFractionalInches(null, &stdText, precision, &value, &visualisation)))
                    return false;

                inputFormat = !feet ? UnitFormatCs.eFractionalInches
                    : text.Contains("/") ? UnitFormatCs.eImperialArchitectural : UnitFormatCs.eImperialEngineering;
                valueSI = value;
                ModuleGlobals.ApplyUnitScale(null, &value, &factor);
                valueVisualisation = value;
                textImperial = visualisation.Value;
                return true;
            }
            finally
            {
                stdText.Destroy();
                visualisation.Destroy();
            }
        }

        private delegate void Formatter(StdString* text);

        /// <summary>
        /// Runs a ModuleGlobals formatter into a native string and returns its text.
        /// </summary>
        private static string Format(Formatter formatter)
        {
            StdString text = default;
            try
            {
                formatter(&text);
                return text.Value;
            }
            finally
            {
                text.Destroy();
            }
        }
    }
}
