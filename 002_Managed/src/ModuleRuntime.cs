// Stand-in for the C++/CLI runtime support that the C++ compiler links into this module (the
// implementation-details namespace b, the CRT start-up state and exit lists that ModuleGlobals reads),
// and for the native parts of ModuleGlobals that were not compiled to IL. This module holds no native
// code, so there is nothing to start or tear down: the start-up checks answer that none is needed.
// What the unit helpers call (ConvertSysStringToStdString, TryParseImperial) is the interop layer's
// own and does the real work.
using System;
using System.Globalization;
using b;
using std;
using Welvidex.Bim.Tools.Native;

namespace b
{
    public struct LanguageSupport { }
    public struct NativeHandle8 { }
    public struct NativePointer8 { }
    public enum Progress { None }
    public enum __scrt_native_startup_state { uninitialized }

    public class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message, Exception innerException = null) : base(message, innerException) { }
    }

    public class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        public Exception NestedException { get; }
    }

    /// <summary>Runs the module's unload handlers when the process exits.</summary>
    public class ModuleUninitializer
    {
        public static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        public void AddHandler(EventHandler handler)
        {
            AppDomain.CurrentDomain.ProcessExit += handler;
        }
    }

    public class ThisModule { }
}

public struct _EXCEPTION_POINTERS { }

internal unsafe partial class ModuleGlobals
{
    internal static uint __scrt_native_dllmain_reason;
    internal static __scrt_native_startup_state __scrt_current_native_startup_state;
    internal static bool aya, ayd, ayg, nativeStartupComplete;
    internal static int ayb;
    internal static delegate*<void>* bad, bah;
    internal static ulong bae;
    private static object lockObject;

    internal static bool bfv() => false;
    internal static bool bfw() => false;
    internal static void InitializeDefaultAppDomain() { }
    internal static void LoadModule(LanguageSupport* r) => moduleLoaded = 1;
    internal static void bgq() { }
    internal static void _exit_callback() { }
    internal static void _app_exit_callback() { }
    internal static void SetLockObject(object value) => lockObject = value;
    internal static object GetLockObject() => lockObject;
    internal static void ClearLockObject() => lockObject = null;
    internal static void DestroyLargeRecordC(LargeRecordC* r) { }

    /// <summary>Destroys an array's elements, the last one first.</summary>
    internal static void __ehvec_dtor(void* ptr, ulong size, ulong count, delegate*<void*, void> destructor)
    {
        for (ulong i = count; i > 0; i--)
            destructor((byte*)ptr + (i - 1) * size);
    }

    /// <summary>Writes a managed string into a native string.</summary>
    internal static void ConvertSysStringToStdString(string text, StdString* stdText)
    {
        stdText->Value = text;
    }

    /// <summary>
    /// Reads feet and inches (UF_Imperial: 5' 6 1/2", - 5' 6.5, 6") or inches alone
    /// (UF_Imperial_Trailing_0: 6 1/2", 3/8") as metres, and writes the value back as feet and
    /// fractional inches, or as fractional inches, at the given precision.
    /// </summary>
    internal static bool TryParseImperial(Unit* r, StdString* strText, int nPrecision, double* dfValueSI, StdString* strTextVisualisation, UnitFormat format)
    {
        bool containsFeet = false;
        if (!CheckAndRemoveFeetAndInchesChars(strText, &containsFeet) || (containsFeet && format == UnitFormat.UF_Imperial_Trailing_0))
            return false;

        string text = strText->Value.Trim();
        bool negative = text.StartsWith("-");
        if (negative || text.StartsWith("+"))
            text = text.Substring(1);
        string[] tokens = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        int feet = 0, first = 0;
        if (containsFeet)
        {
            if (tokens.Length == 0 || !int.TryParse(tokens[0], out feet))
                return false;
            first = 1;
        }

        // The inches: a number, a fraction, or a whole number and a fraction.
        double inches = 0.0;
        int numerator = 0, denominator = 0;
        int count = tokens.Length - first;
        if (count == 2)
        {
            if (!int.TryParse(tokens[first], out int whole) || !TryExtractNumeratorAndDenominator(tokens[first + 1], ref numerator, ref denominator))
                return false;
            inches = whole + (double)numerator / denominator;
        }
        else if (count == 1 && tokens[first].Contains("/"))
        {
            if (!TryExtractNumeratorAndDenominator(tokens[first], ref numerator, ref denominator))
                return false;
            inches = (double)numerator / denominator;
        }
        else if (count == 1)
        {
            if (!double.TryParse(tokens[first], NumberStyles.Float, CultureInfo.CurrentCulture, out inches))
                return false;
        }
        else if (count != 0)
        {
            return false;
        }

        *dfValueSI = (negative ? -1.0 : 1.0) * (feet * 12.0 + inches) * 0.0254;
        if (format == UnitFormat.UF_Imperial_Trailing_0)
            FormatInchesFraction(r, dfValueSI, nPrecision, strTextVisualisation);
        else
            FormatFeetInchesFraction(r, dfValueSI, nPrecision, strTextVisualisation);
        return true;
    }
}
