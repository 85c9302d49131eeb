using System;
using System.Globalization;
using Welvidex.Bim.Tools.Managed;
using Xunit;

namespace Program.Tests.Managed
{
    public unsafe class UnitTests
    {
        [Fact]
        public void UnitScale_InSlopeMode_TurnsAnAngleIntoPercentAndBack()
        {
            double factor = 123454321.0, value = Math.PI / 4;

            ModuleGlobals.ApplyUnitScale(null, &value, &factor);
            Assert.Equal(100.0, value, 9);

            ModuleGlobals.RemoveUnitScale(null, &value, &factor);
            Assert.Equal(Math.PI / 4, value, 9);
        }

        [Fact]
        public void UnitScale_WithAPlainFactor_MultipliesAndDivides()
        {
            double factor = 1000.0, value = 2.5;

            ModuleGlobals.ApplyUnitScale(null, &value, &factor);
            Assert.Equal(2500.0, value);

            ModuleGlobals.RemoveUnitScale(null, &value, &factor);
            Assert.Equal(2.5, value);
        }

        [Fact]
        public void LengthUnit_ReadsFeetAndInches_AndShowsMetres()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var length = UnitManagerCs.GetGuiUnitManager().GetVisualUnit(VisualUnitTypeCs.kVisualUnitTypeLength);
            double valueSI = 0.0;

            Assert.True(length.GetSIFromString("5' 6 1/2\"", ref valueSI));
            Assert.Equal(66.5 * 0.0254, valueSI, 9);
            Assert.Equal("1.689 m", length.GetStringFromSI(valueSI));

            Assert.True(length.GetSIFromString("1.25 m", ref valueSI));
            Assert.Equal(1.25, valueSI);
            Assert.False(length.GetSIFromString("5.5' 3", ref valueSI));
        }
    }
}
