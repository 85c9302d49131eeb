/*
 * Names, as integer-backed enumerations, the translators, table column value kinds, unit display
 * formats, translation categories and unit types used by the managed tools.
 */
namespace Welvidex.Bim.Tools.Managed
{
    public enum TranslatorId
    {
        eUndefinedTranslator = 0,
        eBimCoreTranslator = 1,
        /// <summary>
        /// 0x64 is 100, so footing, beam and column translators take 100, 101 and 102.
        /// </summary>
        eFootingTranslator = 0x64,
        eBeamTranslator = 0x65,
        eColumnTranslator = 0x66,
        eConnectionTranslator = 200,
        eBuildingGeneratorTranslator = 300,
        eRailingTranslator = 400,
        ePilesTranslator = 500,
        eWallTranslator = 600,
        eSlabTranslator = 700,
        eSteelElementsTranslator = 800,
        eTrussTranslator = 900,
        eRevitDesignTranslator = 1000,
        /// <summary>
        /// 0x3f2 is 1010 and 0x3fc is 1020, just above the Revit design translator's 1000.
        /// </summary>
        eRevitReinforcementToolsTranslator = 0x3f2,
        eRevitUtilityTranslator = 0x3fc,
        /// <summary>
        /// 0x1b58 is 7000; the following entries run 7010, 7020, 7100, 7200, then 7999.
        /// </summary>
        eRevitTranslator = 0x1b58,
        eRevitPowerPackTranslator = 0x1b62,
        eRevitPowerPackBIMConnectTranslator = 0x1b6c,
        eInventorTranslator = 0x1bc4,
        eVaultTranslator = 0x1c20,
        ePowerPackTranslatorLast = 0x1f3f,
        eAdvanceDocs = 0x2328,
        /// <summary>
        /// The desktop program's own translator, the one its callers name by 9000.
        /// </summary>
        CommandLine = eAdvanceDocs,
        /// <summary>
        /// Declared last, yet its value 10 falls between eBimCoreTranslator and eFootingTranslator.
        /// </summary>
        eDrawingGeneratorTranslator = 10
    }

    public enum ColumnTypeCs
    {
        eColumnTypeDouble = 0,
        eColumnTypeInt = 1,
        eColumnTypeString = 2,
        eColumnTypeBool = 3
    }

    public enum UnitFormatCs
    {
        eDecimal,
        eImperialEngineering,
        eImperialArchitectural,
        eFractionalInches,
        eScientific,
        eInteger
    }

    public enum TranslationTypeCs
    {
        /// <summary>
        /// Starting at -1 makes eStrings 0 through eSuperTooltips 5.
        /// </summary>
        eUndefined = -1,
        eStrings,
        eControls,
        eTooltips,
        eReports,
        eBarScheduleStrings,
        eSuperTooltips
    }

    /// <summary>
    /// Numbered as the native VisualUnitType.
    /// </summary>
    public enum VisualUnitTypeCs
    {
        kVisualUnitTypeNone,
        kVisualUnitTypeInt,
        kVisualUnitTypeChainage,
        kVisualUnitTypeLength
    }

    public enum UnitTypeCs
    {
        kUnitTypeNone,
        kUnitTypeDistance
    }
}
