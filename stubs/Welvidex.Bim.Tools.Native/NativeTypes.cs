// Stand-in for the native unit and translation library: the native types that the interop layer
// (002, ModuleGlobals) points at. They are declared only as the pointer types it needs; the library's own
// layouts can't be had. StdString alone holds something: a managed string, so the managed helpers
// can read and write the text they pass through it.
using System;
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>Stands in for std::wstring: holds its text through a GCHandle until Destroy.</summary>
    public struct StdString
    {
        private IntPtr handle;

        public string Value
        {
            get { return handle == IntPtr.Zero ? string.Empty : (string)GCHandle.FromIntPtr(handle).Target; }
            set
            {
                Destroy();
                handle = GCHandle.ToIntPtr(GCHandle.Alloc(value));
            }
        }

        public void Destroy()
        {
            if (handle == IntPtr.Zero)
                return;
            GCHandle.FromIntPtr(handle).Free();
            handle = IntPtr.Zero;
        }
    }

    public struct exception_ptr { }
    public struct _Ref_count_base { }
}

namespace Welvidex.Bim.Tools.Native
{
    public enum TranslationType { Undefined = -1, Strings, Controls, Tooltips, Reports, BarScheduleStrings, SuperTooltips }

    public enum VisualUnitType { None, Int, Chainage, Length }

    public enum UnitType { None, Distance }

    /// <summary>Numbered as UnitFormatCs: 0 decimal, 1 feet and decimal inches, 3 fractional inches.</summary>
    public enum UnitFormat { UF_Decimal = 0, UF_Imperial = 1, UF_Imperial_Trailing_0 = 3 }

    public enum UnitScale { }

    public struct Unit { }
    public struct VisualUnit { }
    public struct UnitManager { }
    public struct ScaleData { }
    public struct CStringTranslator { }
    public struct DatabaseReaderNativeInterface { }

    public struct SixteenByteRecordA { }
    public struct SixteenByteRecordB { }
    public struct SixteenByteRecordC { }
    public struct SixteenByteRecordJ { }
    public struct SixteenByteRecordL { }
    public struct SixteenByteRecordM { }
    public struct SixteenByteRecordW { }
    public struct MediumRecordA { }
    public struct MediumRecordB { }
    public struct MediumRecordC { }
    public struct LargeRecordC { }

    public struct ba { }
    public struct bq { }
    public struct ee { }
    public struct ef { }
    public struct eg { }
    public struct ei { }
    public struct ej { }
    public struct ek { }
    public struct em { }
    public struct fc { }
    public struct fk { }
    public struct ft { }
    public struct hk { }
    public struct ht { }
    public struct iz { }
    public struct nd { }
    public struct no { }
    public struct ob { }
    public struct of { }
    public struct og { }
    public struct oi { }
    public struct pp { }
}
