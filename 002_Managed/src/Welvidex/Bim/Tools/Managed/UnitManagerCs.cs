using Welvidex.Bim.Tools.Native;

namespace Welvidex.Bim.Tools.Managed
{
    /// <summary>
    /// Managed view of the native unit manager that the GUI controls share.
    /// </summary>
    public class UnitManagerCs
    {
        private static readonly UnitManagerCs guiUnitManager = new UnitManagerCs(NativeUnitManager.Instance);
        private readonly NativeUnitManager unitManager;

        private UnitManagerCs(NativeUnitManager unitManager)
        {
            this.unitManager = unitManager;
        }

        public static UnitManagerCs GetGuiUnitManager()
        {
            return guiUnitManager;
        }

        public VisualUnitCs GetVisualUnit(VisualUnitTypeCs type)
        {
            return new VisualUnitCs(unitManager.GetVisualUnit((VisualUnitType)type));
        }
    }
}
