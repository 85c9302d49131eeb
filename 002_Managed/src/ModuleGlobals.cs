/*
 * Holds module-wide state and helpers for code that spans managed and native memory. Native
 * objects such as strings, maps, lists, vectors, translators and unit managers are reached through
 * extern entry points that take raw pointers. The managed helpers format SI lengths as decimal,
 * feet-and-inches or fractional-inch text, validate imperial input, and keep managed objects
 * behind GCHandles stored as 64-bit integers in native slots. Loading goes through
 * LoadModuleChecked, which counts the load in ayb and reports failures with the last stage
 * message; OnAppDomainUnload reverses it once. A reference-counted lock object goes with the exit
 * lists that _initatexit_m and _initatexit_app_domain allocate.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using b;
using Welvidex.Bim.Tools.Native;
using std;

internal unsafe partial class ModuleGlobals
    {
        /// <summary>
        /// Set to 1 by the first OnAppDomainUnload call through Interlocked.Exchange, so later
        /// unload notifications skip the exit work; ResetShutdownFlag puts it back to 0.
        /// FixedAddressValueType keeps this field and the other statics below at one address, so a
        /// native pointer taken to any of them stays valid.
        /// </summary>
        [FixedAddressValueType]
        internal static int shutdownFlag;

        /// <summary>
        /// Load-stage markers of type Progress; each has a matching Reset helper below that sets it
        /// back to Progress.None.
        /// </summary>
        [FixedAddressValueType]
        internal static Progress pendingProgress;

        [FixedAddressValueType]
        internal static Progress completedProgress;

        /// <summary>
        /// Non-zero means the module counts as loaded; OnAppDomainUnload does nothing while it is
        /// 0, and ResetLoadCount clears it.
        /// </summary>
        [FixedAddressValueType]
        internal static int moduleLoaded;

        [FixedAddressValueType]
        internal static bool initializationPending;

        [FixedAddressValueType]
        internal static Progress startupProgress;

        [FixedAddressValueType]
        internal static Progress unloadProgress;

        /// <summary>
        /// End pointer of the app-domain exit list. _initatexit_app_domain sets it equal to
        /// __onexitbegin_app_domain, so an equal pair marks a list with no entries. Both hold
        /// values passed through EncodePointer and need DecodePointer before they are dereferenced.
        /// </summary>
        [FixedAddressValueType]
        internal static delegate*<void>* __onexitend_app_domain;

        /// <summary>
        /// Raw GCHandle value read back by GetAppDomainCookie; null means no handle is stored, and
        /// SetAppDomainCookie clears it before it stores the lock object.
        /// </summary>
        [FixedAddressValueType]
        internal static void* appDomainCookie;

        /// <summary>
        /// Number of EnsureLockObject callers still counted against the lock object.
        /// IncrementLockCount resets it to 0 whenever it has to create the object, and
        /// DecrementLockCount clears the object when the count comes back to 0.
        /// </summary>
        [FixedAddressValueType]
        internal static int referenceCount;

        /// <summary>
        /// Capacity of the app-domain exit list counted in entries, not bytes: 32 pointer-sized
        /// slots fill the 256 bytes allocated for it in a 64-bit process.
        /// </summary>
        [FixedAddressValueType]
        internal static ulong __exit_list_size_app_domain;

        [FixedAddressValueType]
        internal static delegate*<void>* __onexitbegin_app_domain;

        /// <summary>
        /// Win32 pair: EncodePointer turns a pointer into an encoded value and DecodePointer turns
        /// it back; the exit-list pointers in this class are kept in encoded form.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
        public static extern void* DecodePointer(void* _Ptr);

        [SecurityCritical]
        [SuppressUnmanagedCodeSecurity]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
        public static extern void* EncodePointer(void* _Ptr);

        /// <summary>
        /// StdString objects live in native memory that the caller supplies. DestroyStdString below
        /// shows the teardown: DestroyString releases the contents, then delete with 32 bytes
        /// releases the object when it is heap-held.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ulong GetStringLength(StdString* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern StdString* AssignString(StdString* p0, char* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern StdString* ConstructString(StdString* p0, StdString* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern StdString* ConcatenateStrings(StdString* p0, char* p1, StdString* p2);

        /// <summary>
        /// The VisualUnit formatting entry points take the value by pointer, an int precision and
        /// an output StdString that receives the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void VisualUnitFormatValue(VisualUnit* p0, double* p1, int p2, StdString* p3);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void VisualUnitFormatImperialValue(VisualUnit* p0, double* p1, int p2, StdString* p3);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitFormatScaledValue(VisualUnit* p0, double* p1, int p2, StdString* p3);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern UnitFormat VisualUnitGetFormat(VisualUnit* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern UnitType VisualUnitGetUnitType(VisualUnit* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void VisualUnitConvertValue(VisualUnit* p0, double* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern StdString* ConstructString(StdString* p0, char* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern StdString* AssignString(StdString* p0, StdString* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitGetScaleName(VisualUnit* p0, StdString* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern StdString* ConstructString(StdString* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool VisualUnitGetRemoveTrailingZeros(VisualUnit* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int VisualUnitGetPrecision(VisualUnit* p0);

        /// <summary>
        /// Looks up the VisualUnit for one VisualUnitType; the UnitManagerSet entry points further
        /// down change precision, format or scale per type through the same manager.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern VisualUnit* UnitManagerGetVisualUnit(UnitManager* p0, VisualUnitType p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern UnitManager* GetUnitManagerInstance();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern UnitManager* CreateUnitManager();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DestroyString(StdString* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void ReleaseTreeStorage(ee* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool IteratorsEqual(ef* p0, ef* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern eg* IteratorIncrement(eg* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern SixteenByteRecordM* IteratorDereference(eg* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool IteratorEquals(ei* p0, ei* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool IteratorNotEquals(ei* p0, ei* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern ej* NodeIteratorIncrement(ej* p0, ej* p1, int p2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ej* NodeIteratorIncrement(ej* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern SixteenByteRecordM* NodeIteratorDereference(ej* p0);

        /// <summary>
        /// The key is passed by pointer as an int, next to an iterator slot of type ej that the
        /// call fills and returns.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern ej* MapFind(ek* p0, ej* p1, int* p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void MapClear(ek* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ulong MapSize(ek* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern eg* MapBegin(ek* p0, eg* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern eg* MapEnd(ek* p0, eg* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern ej* MapNodeBegin(ek* p0, ej* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern ej* MapNodeEnd(ek* p0, ej* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void MapDestruct(ek* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ScaleData** ScaleMapLookup(SixteenByteRecordB* p0, int* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern SixteenByteRecordB* ScaleMapCopy(SixteenByteRecordB* p0, SixteenByteRecordB* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern SixteenByteRecordB* ScaleMapConstruct(SixteenByteRecordB* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern StdString* NameMapLookup(SixteenByteRecordC* p0, int* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern StdString* AssignStringCopy(StdString* p0, StdString* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern StdString* ConcatenateStrings(StdString* p0, StdString* p1, StdString* p2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern StdString* ConcatenateStringsMoved(StdString* p0, StdString* p1, StdString* p2);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__std_terminate", SetLastError = true)]
        internal static extern void __std_terminate();

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern fk* CopyPairRecord(fk* p0, fk* p1);

        /// <summary>
        /// C-style names mapped onto System.Math and used by the scale conversions below; fabs is
        /// Math.Abs, so NaN input stays NaN.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        internal static double atan(double p0) => System.Math.Atan(p0);

        [SuppressUnmanagedCodeSecurity]
        internal static double tan(double p0) => System.Math.Tan(p0);

        [SuppressUnmanagedCodeSecurity]
        internal static double fabs(double p0) => System.Math.Abs(p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern char* GetStringChars(StdString* p0);

        /// <summary>
        /// C runtime case-insensitive comparison of two null-terminated wide strings, returning a
        /// negative, zero or positive result like any comparer; both pointers must be non-null.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_wcsicmp", SetLastError = true)]
        internal static extern int _wcsicmp(char* p0, char* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void* AllocateMemory(ulong p0);

        /// <summary>
        /// The size is passed along with the pointer; DestroyAndFree and DestroyStdString pass
        /// their object sizes of 40 and 32 bytes.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void delete(void* p0, ulong p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void DestroyRecordA(SixteenByteRecordA* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DestroyRecordFt(ft* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern bq* ConstructRecordBq(bq* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern SixteenByteRecordL* GetRecordBqValue(bq* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern ulong GetRecordBaSize(ba* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern bq* GetRecordBaFirst(ba* p0, bq* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ft* ConstructRecordFt(ft* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern SixteenByteRecordA* ConstructRecordA(SixteenByteRecordA* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern hk* CopyRecordHk(hk* p0, hk* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern UnitScale VisualUnitGetScale(VisualUnit* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitSetRemoveTrailingZeros(VisualUnit* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitSetScale(VisualUnit* p0, UnitScale p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void VisualUnitSetFormat(VisualUnit* p0, UnitFormat p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitSetPrecision(VisualUnit* p0, int p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void UnitManagerLoad(UnitManager* p0, StdString* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool UnitManagerIsLoaded(UnitManager* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void UnitManagerSetPrecision(UnitManager* p0, VisualUnitType p1, int p2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void UnitManagerSetFormat(UnitManager* p0, VisualUnitType p1, UnitFormat p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void UnitManagerSetScale(UnitManager* p0, VisualUnitType p1, UnitScale p2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool RecordsEqual(fc* p0, fc* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern em* ListIteratorIncrement(em* p0, em* p1, int p2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern LargeRecordC* ListIteratorDereference(em* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern em* ListBegin(ee* p0, em* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern em* ListEnd(ee* p0, em* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void ListDestruct(ee* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern SixteenByteRecordC* ConstructNameMap(SixteenByteRecordC* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitGetScaleNames(VisualUnit* p0, SixteenByteRecordC* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitFormatText(VisualUnit* p0, double* p1, int p2, StdString* p3);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitFormatTextWithScale(VisualUnit* p0, double* p1, int p2, StdString* p3);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void VisualUnitFormatDefault(VisualUnit* p0, double* p1, StdString* p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitToString(VisualUnit* p0, double* p1, int p2, StdString* p3);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void VisualUnitToString(VisualUnit* p0, double* p1, StdString* p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool VisualUnitGetScaleName(VisualUnit* p0, UnitScale p1, StdString* p2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern VisualUnitType VisualUnitGetType(VisualUnit* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void VisualUnitGetName(VisualUnit* p0, StdString* p1);

        /// <summary>
        /// Each TryParse variant returns true on success and writes the SI value through the double
        /// pointer and a display text into the last StdString. TryFormatImperial and
        /// TryFormatFractionalInches pass arguments in this same order.
        /// </summary>
        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool VisualUnitTryParse(VisualUnit* p0, StdString* p1, int p2, double* p3, StdString* p4);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool VisualUnitTryParseImperial(VisualUnit* p0, StdString* p1, int p2, double* p3, StdString* p4);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool VisualUnitTryParseFraction(VisualUnit* p0, StdString* p1, int p2, double* p3, StdString* p4);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool VisualUnitTryParseValue(VisualUnit* p0, StdString* p1, double* p2, double* p3);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void DestroySharedReader(SixteenByteRecordW* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern SixteenByteRecordW* ConstructSharedReader(SixteenByteRecordW* p0, DatabaseReaderNativeInterface* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DeallocateMemory(void* p0, ulong p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void DecrementRefCount(_Ref_count_base* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void FreeMemory(void* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool IsNativeInitialized();

        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern bool IsNativeUninitialized();

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool CheckWideString(char* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern StdString* MoveString(StdString* p0, StdString* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void DestroyExceptionPtr(exception_ptr* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern exception_ptr* CopyExceptionPtr(exception_ptr* p0, exception_ptr* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void DestroyRecordIz(iz* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern iz* CopyRecordIz(iz* p0, iz* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern CStringTranslator* ConstructTranslator(CStringTranslator* p0, char* p1, long p2, int p3);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DestroyTranslator(CStringTranslator* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void TranslatorAdd(CStringTranslator* p0, StdString* p1, int p2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern StdString* TranslatorTranslate(CStringTranslator* p0, StdString* p1, TranslationType p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool TranslatorIteratorsEqual(of* p0, of* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern SixteenByteRecordJ* TranslatorIteratorDereference(og* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern og* TranslatorMapFind(oi* p0, og* p1, long* p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern og* TranslatorMapEnd(oi* p0, og* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void TranslatorMapDestruct(oi* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern CStringTranslator** TranslatorRegistryLookup(ob* p0, long* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ob* ConstructTranslatorRegistry(ob* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool IntIteratorsEqual(no* p0, no* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern no* IntIteratorIncrement(no* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern int* IntIteratorDereference(no* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void IntSetDestruct(nd* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool IntSetIsEmpty(nd* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern no* IntSetBegin(nd* p0, no* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern no* IntSetEnd(nd* p0, no* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern em* ListIteratorIncrement(em* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool ListIsEmpty(ee* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern ulong ListSize(ee* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern double* DoubleVectorAt(MediumRecordA* p0, ulong p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern ulong DoubleVectorSize(MediumRecordA* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DoubleVectorClear(MediumRecordA* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void DoubleVectorPushBack(MediumRecordA* p0, double* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern StdString* StringVectorAt(MediumRecordC* p0, ulong p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern ulong StringVectorSize(MediumRecordC* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void StringVectorPushBack(MediumRecordC* p0, StdString* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void StringVectorDestruct(MediumRecordC* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern MediumRecordC* ConstructStringVector(MediumRecordC* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern int CompareStrings(StdString* p0, StdString* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ReserveString(StdString* p0, ulong p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern pp* CopyRecordPp(pp* p0, pp* p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void DoubleVectorDestruct(MediumRecordA* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern MediumRecordA* ConstructDoubleVector(MediumRecordA* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern int* IntVectorAt(MediumRecordB* p0, ulong p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void IntVectorDestruct(MediumRecordB* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern MediumRecordB* ConstructIntVector(MediumRecordB* p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void TranslatorSelect(CStringTranslator* p0, int p1, TranslationType p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool TranslatorTryGetText(CStringTranslator* p0, TranslationType p1, int p2, StdString* p3);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern int TranslatorGetCount(CStringTranslator* p0, TranslationType p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void TranslatorLoad(CStringTranslator* p0, TranslationType p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool TranslatorIsLoaded(CStringTranslator* p0, TranslationType p1);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void TranslatorUnload(CStringTranslator* p0, TranslationType p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool TranslatorTryGetEntry(CStringTranslator* p0, int p1, TranslationType p2, int p3, StdString* p4);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool TranslatorHasEntry(CStringTranslator* p0, int p1, TranslationType p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void TranslatorGetEntries(CStringTranslator* p0, MediumRecordC* p1, MediumRecordB* p2);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void TranslatorGetText(CStringTranslator* p0, StdString* p1, int p2);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void TranslatorSetFile(CStringTranslator* p0, StdString* p1);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void ReplaceInString(StdString* p0, StdString* p1, long p2, StdString* p3);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static extern bool TranslatorSetText(CStringTranslator* p0, int p1, StdString* p2, TranslationType p3);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern StdString* TranslatorGetFileName(CStringTranslator* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern int TranslatorGetLanguage(CStringTranslator* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void SetCurrentLanguage(int p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern int TranslatorGetModuleId(CStringTranslator* p0);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern CStringTranslator* GetTranslator(long p0);

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void* _getFiberPtrId();

        /// <summary>
        /// _cexit runs the C runtime exit processing, such as atexit handlers and stream flushing,
        /// without ending the process; ExitNativeModule calls it only while ayd is set.
        /// </summary>
        [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void _cexit();

        /// <summary>
        /// Win32 Sleep; the argument is in milliseconds.
        /// </summary>
        [DllImport("kernel32", CallingConvention = CallingConvention.Cdecl, EntryPoint = "Sleep", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void Sleep(uint p0);

        [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "abort", SetLastError = true)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void abort();

        [SuppressUnmanagedCodeSecurity]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        internal static extern void __security_init_cookie();

        [SuppressUnmanagedCodeSecurity]
        [DllImport("vcruntime140", CallingConvention = CallingConvention.Cdecl, EntryPoint = "__FrameUnwindFilter", SetLastError = true)]
        internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

        [SuppressUnmanagedCodeSecurity]
        [DllImport("ucrtbase", CallingConvention = CallingConvention.Cdecl, EntryPoint = "terminate", SetLastError = true)]
        internal static extern void terminate();

        /// <summary>
        /// Reinterprets the record as the ek map and runs its teardown through MapDestruct; no
        /// delete of r follows, so the record's own storage stays with its owner.
        /// </summary>
        internal static void ReleaseStdEntries(SixteenByteRecordB* r)
        {
            MapDestruct((ek*)r);
        }

        /// <summary>
        /// Reads the first four bytes of the Unit as an int and casts them to UnitType, so the Unit
        /// layout must begin with that int. No range check is made, so an int outside the enum
        /// passes through as an unnamed UnitType value.
        /// </summary>
        internal static UnitType GetUnitType(Unit* r)
        {
            return (UnitType)(*(int*)r);
        }

        /// <summary>
        /// Converts an SI value to display units in place. Normally it multiplies by the factor:
        /// 2.5 with factor 1000 gives 2500. A factor within 0.001 of 123454321.0 selects a
        /// different rule: the value goes through tan and is multiplied by 100, so 0.1 becomes
        /// about 10.03. r is not read.
        /// </summary>
        internal static void ApplyUnitScale(Unit* r, double* dfValue, double* dfMetricsFactor)
        {
            if (fabs(*dfMetricsFactor - 123454321.0) < 0.001)
            {
                *dfValue = tan(*dfValue) * 100.0;
            }
            else
            {
                *dfValue = *dfValue * *dfMetricsFactor;
            }
        }

        /// <summary>
        /// Inverse of ApplyUnitScale: it divides by the factor, so 2500 with 1000 gives 2.5. For
        /// the 123454321.0 factor it takes atan of value/100, which undoes tan only for inputs
        /// between -π/2 and π/2. A factor of 0 yields an infinity, or NaN for a value of 0.
        /// </summary>
        internal static void RemoveUnitScale(Unit* r, double* dfValue, double* dfMetricsFactor)
        {
            if (fabs(*dfMetricsFactor - 123454321.0) < 0.001)
            {
                *dfValue = atan(*dfValue / 100.0);
            }
            else
            {
                *dfValue = *dfValue / *dfMetricsFactor;
            }
        }

        /// <summary>
        /// Despite the Format name, this parses: the input text, precision, SI output and
        /// visualisation output go to TryParseImperial unchanged, and its success flag is returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool TryFormatImperial(Unit* r, StdString* strText, int nPrecision, double* dfValueSI, StdString* strTextVisualisation)
        {
            // Differs from TryFormatFractionalInches only in the UnitFormat handed to TryParseImperial.
            return TryParseImperial(r, strText, nPrecision, dfValueSI, strTextVisualisation, UnitFormat.UF_Imperial);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool TryFormatFractionalInches(Unit* r, StdString* strText, int nPrecision, double* dfValueSI, StdString* strTextVisualisation)
        {
            return TryParseImperial(r, strText, nPrecision, dfValueSI, strTextVisualisation, UnitFormat.UF_Imperial_Trailing_0);
        }

        /// <summary>
        /// Formats an SI length, taken as metres at 3.2808398950131235 feet each, as feet and
        /// decimal inches. The sign is kept apart and the magnitude is split into whole feet and
        /// the rest in inches. Example: 1.0 at precision 2 gives 3.2808 ft, nFeet 3, inches
        /// 0.2808×12 ≈ 3.37, text 3' 3.37".
        /// </summary>
        internal static void FormatFeetInchesDecimal(Unit* r, double* dfValueSI, int nPrecision, StdString* strTextImperial, [MarshalAs(UnmanagedType.U1)] bool bRemoveTrailingZeros)
        {
            string strConvertedText = null;
            strConvertedText = *dfValueSI < 0.0 ? "-" : string.Empty;
            // Abs comes before the int cast, so the cast truncates a positive number and yields
            // whole feet.
            double dfConvertedValue = System.Math.Abs(*dfValueSI * 3.2808398950131235);
            int nFeet = 0;
            nFeet = (int)dfConvertedValue;
            double dfInches = 0.0;
            // The inches come only from the fractional foot, so before formatting 0 ≤ dfInches <
            // 12.
            dfInches = (dfConvertedValue - nFeet) * 12.0;
            if (nFeet > 0)
            {
                strConvertedText = strConvertedText + nFeet + "'";
            }

            if (dfInches > 0.0)
            {
                // A space separates the inches from the feet only when a feet part was written;
                // the inches use fixed-point F plus precision in the current culture, such as F2.
                strConvertedText = strConvertedText + ((nFeet > 0) ? " " : "") + dfInches.ToString("F" + nPrecision) + "\"";
            }

            // The text can be empty here only when the magnitude is 0: any non-zero value writes
            // feet or inches, and a negative one already starts with "-". A zero value therefore
            // prints as 0'.
            if (strConvertedText.CompareTo("") == 0)
            {
                strConvertedText = "0'";
            }

            // Trimming needs inches in the text and a precision above 0. The closing quote is
            // taken off, then trailing zeros and a bare decimal separator, and the quote is put
            // back, so 3.50" becomes 3.5" and 3.00" becomes 3". Without dfInches > 0, a feet-only
            // text would gain a stray quote; at precision 0, a whole number such as 10" would lose
            // its zero.
            if (bRemoveTrailingZeros && dfInches > 0.0 && nPrecision > 0)
            {
                // Convert.ToChar throws FormatException if the culture's decimal separator is not
                // exactly one character. An empty trim array makes TrimEnd strip white space.
                char strNumberDecimalSeparator = System.Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                char[] decimalSeparator = new char[1] { strNumberDecimalSeparator };
                char[] zeroChar2 = new char[1] { '0' };
                char[] whitespaceChars = new char[0];
                char[] feetInchesPostfix = new char[1] { '"' };
                strConvertedText = strConvertedText.TrimEnd(feetInchesPostfix).TrimEnd(whitespaceChars).TrimEnd(zeroChar2)
                    .TrimEnd(decimalSeparator) + "\"";
            }

            // The finished text is written into the caller's strTextImperial.
            ConvertSysStringToStdString(strConvertedText, strTextImperial);
        }

        /// <summary>
        /// Formats an SI length as feet, whole inches and a binary fraction of an inch with
        /// denominator 2^nPrecision, reduced to lowest terms. Example: 1.0 at precision 4 gives
        /// 3.28084 ft, 3 feet, 3.37008 in, 3 whole inches, 0.37008×16 rounded to 6, reduced by gcd
        /// 2 to 3/8, text 3' 3 3/8".
        /// </summary>
        internal static void FormatFeetInchesFraction(Unit* r, double* dfValueSI, int nPrecision, StdString* strTextImperial)
        {
            string strConvertedText = null;
            strConvertedText = *dfValueSI < 0.0 ? "-" : string.Empty;
            double dfConvertedValue = System.Math.Abs(*dfValueSI * 3.2808398950131235);
            int nIntegerFeet = (int)dfConvertedValue;
            double dfTruncatedInches = (dfConvertedValue - nIntegerFeet) * 12.0;
            int nIntegerInches = (int)dfTruncatedInches;
            double dfFractionInches = dfTruncatedInches - nIntegerInches;
            // Math.Pow(2, nPrecision) sets the denominator: precision 0 gives 1, so the fraction
            // rounds to a whole inch, and precision 4 gives sixteenths.
            int nMaximumNumerator = (int)System.Math.Pow(2.0, nPrecision);
            int nNumerator = (int)System.Math.Round(dfFractionInches * nMaximumNumerator);
            // ComputeGcd with a zero numerator returns the denominator, so a fraction that rounds
            // to 0 reduces to 0/1 and is later left out of the text.
            int nGcdFraction = ComputeGcd(r, nNumerator, nMaximumNumerator);
            if (nGcdFraction > 1)
            {
                nMaximumNumerator /= nGcdFraction;
                nNumerator /= nGcdFraction;
            }

            // Rounding can reach a whole inch. For example, 0.97×16 = 15.52 rounds to 16, and
            // 16/16 reduces to 1/1. The fraction is then dropped and the whole inches go up by
            // one.
            if (nMaximumNumerator == nNumerator)
            {
                nNumerator = 0;
                nIntegerInches++;
            }

            if (nIntegerFeet > 0)
            {
                strConvertedText = strConvertedText + nIntegerFeet + "'";
            }

            if (nIntegerInches > 0)
            {
                strConvertedText = strConvertedText + ((nIntegerFeet > 0) ? " " : "") + nIntegerInches;
            }

            // The inch mark follows the fraction when there is one, otherwise the whole inches; a
            // feet-only result ends with the foot mark alone.
            if (nPrecision > 0 && nNumerator > 0)
            {
                strConvertedText = strConvertedText + ((nIntegerFeet > 0 || nIntegerInches > 0) ? " " : "") + nNumerator + "/" + nMaximumNumerator + "\"";
            }
            else if (nIntegerInches > 0)
            {
                strConvertedText += "\"";
            }

            // A value with no feet, inches or fraction leaves the string empty, or holding only
            // "-" when negative; either prints as zero.
            if (strConvertedText.Equals(string.Empty) || strConvertedText.Equals("-"))
            {
                strConvertedText = "0'";
            }

            ConvertSysStringToStdString(strConvertedText, strTextImperial);
        }

        /// <summary>
        /// Same fraction scheme as FormatFeetInchesFraction, without feet: the SI value is
        /// multiplied by 39.37007874015748 inches per metre. Example: 0.1 at precision 3 gives
        /// 3.937 in, 3 whole inches, 0.937×8 = 7.496 rounded to 7, gcd 1, text 3 7/8". A zero value
        /// prints 0".
        /// </summary>
        internal static void FormatInchesFraction(Unit* r, double* dfValueSI, int nPrecision, StdString* strTextImperial)
        {
            string strConvertedText = null;
            strConvertedText = *dfValueSI < 0.0 ? "-" : string.Empty;
            double dfConvertedValue = System.Math.Abs(*dfValueSI * 39.37007874015748);
            int nIntegerInches = (int)dfConvertedValue;
            double dfFractionInches = dfConvertedValue - nIntegerInches;
            int nMaximumNumerator = (int)System.Math.Pow(2.0, nPrecision);
            int nNumerator = (int)System.Math.Round(dfFractionInches * nMaximumNumerator);
            int nGcdFraction = ComputeGcd(r, nNumerator, nMaximumNumerator);
            if (nGcdFraction > 1)
            {
                nMaximumNumerator /= nGcdFraction;
                nNumerator /= nGcdFraction;
            }

            if (nMaximumNumerator == nNumerator)
            {
                nNumerator = 0;
                nIntegerInches++;
            }

            if (nIntegerInches > 0)
            {
                strConvertedText += nIntegerInches;
            }

            if (nPrecision > 0 && nNumerator > 0)
            {
                strConvertedText = strConvertedText + ((nIntegerInches > 0) ? " " : "") + nNumerator + "/" + nMaximumNumerator + "\"";
            }
            else if (nIntegerInches > 0)
            {
                strConvertedText += "\"";
            }

            if (strConvertedText.Equals(string.Empty) || strConvertedText.Equals("-"))
            {
                strConvertedText = "0\"";
            }

            ConvertSysStringToStdString(strConvertedText, strTextImperial);
        }

        /// <summary>
        /// Formats the SI value times dfMetricsFactor in fixed-point and appends the scale name
        /// after a space when the name is not empty. Example: 0.25 with factor 1000, precision 2
        /// and scale name mm gives 250.00 mm, or 250 mm with trailing zeros removed.
        /// </summary>
        internal static void FormatScaledValue(Unit* r, double* dfValueSI, int nPrecision, StdString* strScaleName, double* dfMetricsFactor, StdString* strText, [MarshalAs(UnmanagedType.U1)] bool bRemoveTrailingZeros)
        {
            string text;
            string strConvertedText = null;
            string strScale = null;
            text = null;
            char[] zeroChar;
            // The product is computed first and replaced when the factor is the 123454321.0 value,
            // matching the tan×100 rule in ApplyUnitScale.
            double dTemp = *dfValueSI * *dfMetricsFactor;
            if (fabs(*dfMetricsFactor - 123454321.0) < 0.001)
            {
                dTemp = tan(*dfValueSI) * 100.0;
            }

            strConvertedText = "";
            strScale = "";
            Welvidex.Bim.Tools.Managed.MarshalHelperCs.ConvertStdStringToSysString(strScaleName, ref strScale);
            text = dTemp.ToString("F" + nPrecision);
            // Trimming is skipped at precision 0 because F0 output such as 100 has no decimals,
            // and cutting its zeros would leave 1.
            if (bRemoveTrailingZeros && nPrecision > 0)
            {
                char strNumberDecimalSeparator = System.Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                char[] decimalSeparator = new char[1] { strNumberDecimalSeparator };
                zeroChar = new char[1] { '0' };
                char[] whitespaceChars = new char[0];
                text = text.TrimEnd(whitespaceChars).TrimEnd(zeroChar).TrimEnd(decimalSeparator);
            }

            strConvertedText = ((!string.IsNullOrEmpty(strScale)) ? (text + " " + strScale) : text);
            ConvertSysStringToStdString(strConvertedText, strText);
        }

        /// <summary>
        /// Like FormatScaledValue without the scale name and without the 123454321.0 rule, so the
        /// factor always multiplies. Example: 1.5 with factor 100 at precision 3 gives 150.000.
        /// With trimming it becomes 150, because the decimal separator stops the zero trim before
        /// the 0 in 150.
        /// </summary>
        internal static void FormatValueWithPrecision(Unit* r, double* dfValueSI, int nPrecision, double* dfMetricsFactor, StdString* strText, [MarshalAs(UnmanagedType.U1)] bool bRemoveTrailingZeros)
        {
            string strConvertedText = null;
            char[] zeroChar;
            double dfTemp = *dfValueSI * *dfMetricsFactor;
            strConvertedText = dfTemp.ToString("F" + nPrecision);
            if (bRemoveTrailingZeros && nPrecision > 0)
            {
                char strNumberDecimalSeparator = System.Convert.ToChar(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                char[] decimalSeparator = new char[1] { strNumberDecimalSeparator };
                zeroChar = new char[1] { '0' };
                char[] whitespaceChars = new char[0];
                strConvertedText = strConvertedText.TrimEnd(whitespaceChars).TrimEnd(zeroChar).TrimEnd(decimalSeparator);
            }

            ConvertSysStringToStdString(strConvertedText, strText);
        }

        /// <summary>
        /// Recursive Euclid: gcd(a, b) = gcd(b, a mod b) until b is 0. Example: 6, 16 → 16, 6 → 6,
        /// 4 → 4, 2 → 2, 0, result 2. r is only passed along. With both arguments 0 it returns 0,
        /// which the callers' &gt; 1 check skips; a negative input can give a negative result.
        /// </summary>
        internal static int ComputeGcd(Unit* r, int numerator, int denominator)
        {
            int n = 0;
            n = ((denominator != 0) ? ComputeGcd(r, denominator, numerator % denominator) : numerator);
            return n;
        }

        /// <summary>
        /// Validates a feet/inches entry and, on success, writes it back with the ' and " marks
        /// removed. It allows at most one of each mark, an inch mark only as the last character,
        /// and a foot mark only after a whole number, which may be signed. Example: 5' 3" passes,
        /// bContainsFeet becomes true and the text becomes 5 3. strText changes only when true is
        /// returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool CheckAndRemoveFeetAndInchesChars(StdString* strText, bool* bContainsFeet)
        {
            string strStdText = null;
            string strFeetNumber = null;
            *(sbyte*)bContainsFeet = 0;
            strStdText = string.Empty;
            Welvidex.Bim.Tools.Managed.MarshalHelperCs.ConvertStdStringToSysString(strText, ref strStdText);
            bool result;
            if (string.IsNullOrWhiteSpace(strStdText))
            {
                result = false;
            }
            else
            {
                strStdText = strStdText.Trim();
                int feetCount = 0;
                int inchCount = 0;
                int nCharCount = 0;
                int containsFeet;
                while (nCharCount < strStdText.Length)
                {
                    if (strStdText[nCharCount].Equals('"'))
                    {
                        inchCount++;
                    }
                    else if (strStdText[nCharCount].Equals('\''))
                    {
                        feetCount++;
                    }

                    nCharCount++;
                }

                if (feetCount > 0)
                {
                    containsFeet = 1;
                }
                else
                {
                    containsFeet = 0;
                }

                *(sbyte*)bContainsFeet = (sbyte)containsFeet;
                // Two of either mark is rejected, and so is an inch mark anywhere but at the end,
                // as in 3" 5.
                if (feetCount > 1 || inchCount > 1)
                {
                    result = false;
                }
                else if (inchCount == 1 && !strStdText.EndsWith("\""))
                {
                    result = false;
                }
                else
                {
                    if (feetCount == 1)
                    {
                        int feetIndex = strStdText.IndexOf("'");
                        // An index of 0 means nothing comes before the foot mark, as in '5, which
                        // fails.
                        if (feetIndex <= 0)
                        {
                            return false;
                        }

                        strFeetNumber = strStdText.Substring(0, feetIndex);
                        strFeetNumber = strFeetNumber.Trim();
                        // A leading sign is dropped along with the white space after it, so - 5 is
                        // checked as 5. The text before the mark must parse as an int, so 5.5'
                        // fails.
                        if (strFeetNumber.StartsWith("+") || strFeetNumber.StartsWith("-"))
                        {
                            char[] whitespaceChars = new char[0];
                            strFeetNumber = strFeetNumber.Substring(1).TrimStart(whitespaceChars);
                        }

                        if (!int.TryParse(strFeetNumber, out var _))
                        {
                            return false;
                        }
                    }

                    // Both marks are removed and the inner spacing stays; only the feet part has
                    // been checked as a number. Text made of marks alone, such as a single ",
                    // becomes empty and fails.
                    strStdText = strStdText.Replace("\"", "").Replace("'", "");
                    if (string.IsNullOrWhiteSpace(strStdText))
                    {
                        result = false;
                    }
                    else
                    {
                        ConvertSysStringToStdString(strStdText, strText);
                        result = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Parses text of the form a/b with exactly one slash, a ≥ 0 and b &gt; 0; for example, "
        /// 3/8 " gives 3 and 8. It rejects /8, 3/, 1/2/3, -3/8 and 3/0. int.TryParse sets its out
        /// argument even when it fails, so numerator and denominator may have changed when false is
        /// returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool TryExtractNumeratorAndDenominator(string text, ref int numerator, ref int denominator)
        {
            string[] tokens = null;
            bool result;
            if (string.IsNullOrWhiteSpace(text))
            {
                result = false;
            }
            else
            {
                text = text.Trim();
                int count = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i].Equals('/'))
                    {
                        count++;
                    }
                }

                if (count != 1)
                {
                    result = false;
                }
                else
                {
                    int indexOfSeparator = text.IndexOf("/");
                    if (indexOfSeparator <= 0)
                    {
                        result = false;
                    }
                    else
                    {
                        string separator = "/";
                        // RemoveEmptyEntries together with the token count catches a slash at the
                        // end, as in 3/; a slash at the start was already caught by the index
                        // check.
                        tokens = text.Split(separator.ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
                        if (tokens.Length != 2)
                        {
                            result = false;
                        }
                        else if (!int.TryParse(tokens[0], out numerator) || !int.TryParse(tokens[1], out denominator))
                        {
                            result = false;
                        }
                        else
                        {
                            if (numerator >= 0 && denominator > 0)
                            {
                                result = true;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns r even when bit 0 made it deleted, so in that case the result may be compared
        /// but not dereferenced.
        /// </summary>
        internal static void* DestroyAndFree(LargeRecordC* r, uint flags)
        {
            DestroyLargeRecordC(r);
            // Bit 0 of flags asks for the storage itself to be released as well. Without it only the
            // contents are torn down, for objects that do not own their memory. The size passed to
            // delete must match the object's size, 40 bytes here.
            if ((flags & 1u) != 0)
            {
                delete(r, 40uL);
            }

            return r;
        }

        /// <summary>
        /// Runs the ee list teardown on the record; the memory of r itself is not deleted here.
        /// </summary>
        internal static void ReleaseStdEntry(SixteenByteRecordC* r)
        {
            ListDestruct((ee*)r);
        }

        /// <summary>
        /// Returns r and ignores A_0; CopyDatabaseReaderPointer below does the same.
        /// </summary>
        internal static DatabaseReaderNativeInterface* GetDatabaseReaderPointer(DatabaseReaderNativeInterface* r, DatabaseReaderNativeInterface* A_0)
        {
            return r;
        }

        internal static DatabaseReaderNativeInterface* CopyDatabaseReaderPointer(DatabaseReaderNativeInterface* r, DatabaseReaderNativeInterface* A_0)
        {
            return r;
        }
        /// <summary>
        /// Reads the 64-bit GCHandle value stored at r and returns its target as DatabaseReaderCs.
        /// A zero slot, as FreeGcHandle leaves it, makes the GCHandle conversion throw
        /// InvalidOperationException, and a target of another type throws InvalidCastException.
        /// GetDatabaseReaderFromHandle does the same.
        /// </summary>
        [SecuritySafeCritical]
        internal static unsafe Welvidex.Bim.Tools.Managed.DatabaseReaderCs GetDatabaseReader(NativeHandle8* r)
        {
            IntPtr value = new IntPtr(*(long*)r);
            GCHandle gCHandle = (GCHandle)value;
            return (Welvidex.Bim.Tools.Managed.DatabaseReaderCs)gCHandle.Target;
        }

        /// <summary>
        /// Copy-assignment shape: t keeps its own handle, which is pointed at the target of r. Both
        /// handles then refer to the same DatabaseReaderCs and each must still be freed separately.
        /// Returns t.
        /// </summary>
        internal static NativeHandle8* CopyHandleTarget(NativeHandle8* t, NativeHandle8* r)
        {
            Welvidex.Bim.Tools.Managed.DatabaseReaderCs target = null;
            target = GetDatabaseReaderFromHandle(r);
            IntPtr value = new IntPtr(*(long*)t);
            GCHandle gCHandle = (GCHandle)value;
            gCHandle.Target = target;
            return t;
        }
        /// <summary>
        /// Stores t as the target of the handle already in r; the slot must hold an allocated
        /// handle, such as one from AllocateGcHandle.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static unsafe NativeHandle8* SetHandleTarget(NativeHandle8* r, Welvidex.Bim.Tools.Managed.DatabaseReaderCs t)
        {
            IntPtr value = new IntPtr(*(long*)r);
            GCHandle gCHandle = (GCHandle)value;
            gCHandle.Target = t;
            return r;
        }
        /// <summary>
        /// Frees the handle and zeroes the slot, so a later read through it throws instead of
        /// reaching a freed handle; a second call throws on the zero slot.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void FreeGcHandle(NativeHandle8* r)
        {
            IntPtr value = new IntPtr(*(long*)r);
            GCHandle gCHandle = (GCHandle)value;
            gCHandle.Free();
            *(long*)r = 0L;
        }
        /// <summary>
        /// Copy construction: allocates a fresh normal handle to the target of r and stores it in
        /// t, so the two slots are independent and each needs its own FreeGcHandle.
        /// </summary>
        [SpecialName]
        internal static NativeHandle8* CopyGcHandle(NativeHandle8* t, NativeHandle8* r)
        {
            IntPtr value = new IntPtr(*(long*)r);
            GCHandle gCHandle = (GCHandle)value;
            IntPtr newHandle;
            newHandle = (IntPtr)GCHandle.Alloc(gCHandle.Target);
            *(long*)t = newHandle.ToInt64();
            return t;
        }
        /// <summary>
        /// Allocates a normal handle with a null target and stores it in r as a 64-bit integer for
        /// SetHandleTarget to fill; the handle keeps any target it later gets reachable until it is
        /// freed.
        /// </summary>
        [DebuggerStepThrough]
        [SecuritySafeCritical]
        internal static unsafe NativeHandle8* AllocateGcHandle(NativeHandle8* r)
        {
            IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
            *(long*)r = intPtr.ToInt64();
            return r;
        }
        [SecuritySafeCritical]
        internal static unsafe Welvidex.Bim.Tools.Managed.DatabaseReaderCs GetDatabaseReaderFromHandle(NativeHandle8* r)
        {
            IntPtr value = new IntPtr(*(long*)r);
            GCHandle gCHandle = (GCHandle)value;
            return (Welvidex.Bim.Tools.Managed.DatabaseReaderCs)gCHandle.Target;
        }

        /// <summary>
        /// Drops one reference on the _Ref_count_base at r through DecrementRefCount.
        /// </summary>
        internal static void ReleaseRefCountBase(ht* r)
        {
            DecrementRefCount((_Ref_count_base*)r);
        }

        internal static void ReleaseObjectBlock(ob* r)
        {
            TranslatorMapDestruct((oi*)r);
        }

        /// <summary>
        /// Same pattern as DestroyAndFree: the contents are always destroyed, and the 32 bytes of
        /// storage are deleted only when bit 0 of flags is set, which leaves the returned pointer
        /// stale.
        /// </summary>
        internal static void* DestroyStdString(StdString* r, uint flags)
        {
            DestroyString(r);
            if ((flags & 1u) != 0)
            {
                delete(r, 32uL);
            }

            return r;
        }

        /// <summary>
        /// Used when cleanup after a failed load throws as well. The exception carries both the
        /// load failure and the cleanup failure; nestedException is null when the cleanup throw was
        /// not an Exception.
        /// </summary>
        internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException)
        {
            throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
        }

        internal static void ThrowModuleLoadException(string errorMessage)
        {
            throw new ModuleLoadException(errorMessage);
        }

        internal static void ThrowModuleLoadException(string errorMessage, Exception innerException)
        {
            throw new ModuleLoadException(errorMessage, innerException);
        }

        /// <summary>
        /// Adds the handler to ModuleUninitializer; RegisterUnloadEvents passes OnAppDomainUnload
        /// here.
        /// </summary>
        internal static void RegisterUninitializer(EventHandler handler)
        {
            ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
        }

        /// <summary>
        /// True only once __scrt_native_dllmain_reason is greater than 1.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool __scrt_is_safe_for_managed_code()
        {
            return __scrt_native_dllmain_reason > 1u;
        }
        [SecuritySafeCritical]
        internal static unsafe int KeepCookieAlive(void* cookie)
        {
            GC.KeepAlive(int.MaxValue);
            return 0;
        }
        /// <summary>
        /// True in two cases: bfv() holds and aya is still false, or bfw() holds, ayg is false and
        /// the native startup state is still uninitialized. ExitNativeModule clears aya and ayg, so
        /// this can return true again after an exit.
        /// </summary>
        [SecuritySafeCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool ShouldRunNativeStartup()
        {
            return (bfv() && !aya) || (bfw() && !ayg && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool IsNativeStartupComplete()
        {
            return nativeStartupComplete;
        }

        /// <summary>
        /// Each Reset helper clears one load-state field: counters and flags go to 0 or false, and
        /// progress markers go to Progress.None.
        /// </summary>
        internal static void ResetLoadCount()
        {
            moduleLoaded = 0;
        }

        internal static void ResetShutdownFlag()
        {
            shutdownFlag = 0;
        }

        internal static void ResetInitializationPending()
        {
            initializationPending = false;
        }

        internal static void ResetStartupProgress()
        {
            startupProgress = Progress.None;
        }

        internal static void ResetPendingProgress()
        {
            pendingProgress = Progress.None;
        }

        internal static void ResetUnloadProgress()
        {
            unloadProgress = Progress.None;
        }

        internal static void ResetCompletedProgress()
        {
            completedProgress = Progress.None;
        }
        /// <summary>
        /// Runs the default-app-domain step of loading; r must already hold a GCHandle from
        /// AllocateErrorHandle, since SetErrorMessage retargets that handle.
        /// </summary>
        [SecuritySafeCritical]
        internal static unsafe void OnDefaultAppDomainInitFailed(LanguageSupport* r)
        {
            // The message is set before InitializeDefaultAppDomain runs so that a failure inside it is reported with this
            // text.
            SetErrorMessage((NativePointer8*)r, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
            InitializeDefaultAppDomain();
        }

        /// <summary>
        /// Follows the same stage pattern: the message is set first, then OnAppDomainUnload is
        /// registered, so a failure during registration reports this text.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static unsafe void RegisterUnloadEvents(LanguageSupport* r)
        {
            SetErrorMessage((NativePointer8*)r, "The C++ module failed to load during registration for the unload events.\n");
            RegisterUninitializer(OnAppDomainUnload);
        }

        [SecurityCritical]
        internal static void RunAppExitCallback()
        {
            _app_exit_callback();
        }

        /// <summary>
        /// Runs _exit_callback and then undoes native startup state. aya is cleared; if ayd is set,
        /// _cexit runs, the startup state returns to uninitialized and ayd is cleared; ayg is
        /// cleared last. Returns 0, and cookie is not read.
        /// </summary>
        [SecurityCritical]
        internal static unsafe int ExitNativeModule(void* cookie)
        {
            _exit_callback();
            aya = false;
            if (ayd)
            {
                _cexit();
                __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
                ayd = false;
            }

            ayg = false;
            return 0;
        }

        /// <summary>
        /// The unload work runs at most once while moduleLoaded is non-zero, because
        /// Interlocked.Exchange lets only the caller that changes shutdownFlag from 0 to 1
        /// continue.
        /// </summary>
        [SecurityCritical]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [PrePrepareMethod]
        internal static void OnAppDomainUnload(object sender, EventArgs e)
        {
            if (moduleLoaded != 0 && Interlocked.Exchange(ref shutdownFlag, 1) == 0)
            {
                // ayb is decremented before the exit callback, but bgq runs only after it, and
                // only for the caller that brought the count to 0.
                bool secondaryThreadCountReachedZero = Interlocked.Decrement(ref ayb) == 0;
                RunAppExitCallback();
                if (secondaryThreadCountReachedZero)
                {
                    bgq();
                }
            }
        }

        /// <summary>
        /// Cleanup for a failed load that repeats the OnAppDomainUnload work without the
        /// shutdownFlag check. Any throw during cleanup is rethrown as
        /// ModuleLoadExceptionHandlerException holding the original failure and the new one; the
        /// untyped catch covers throws that are not Exception.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static unsafe void UnloadOnFailure(LanguageSupport* r, Exception innerException)
        {
            try
            {
                bool secondaryThreadCountReachedZero = Interlocked.Decrement(ref ayb) == 0;
                RunAppExitCallback();
                if (secondaryThreadCountReachedZero)
                {
                    bgq();
                }
            }
            catch (Exception ex)
            {
                ThrowNestedModuleLoadException(innerException, ex);
            }
            catch
            {
                ThrowNestedModuleLoadException(innerException, null);
            }
        }

        /// <summary>
        /// Gives r a fresh GCHandle with a null target. It must come before SetErrorMessage,
        /// GetErrorMessage and LoadModuleChecked, and ReleaseLoadHandle frees it.
        /// </summary>
        [SecurityCritical]
        internal static unsafe LanguageSupport* AllocateErrorHandle(LanguageSupport* r)
        {
            AllocateNullHandle((NativePointer8*)r);
            return r;
        }

        [SecurityCritical]
        internal static unsafe void ReleaseLoadHandle(LanguageSupport* r)
        {
            FreeHandleSlot((NativePointer8*)r);
        }

        /// <summary>
        /// Loads the module with failure reporting: the generic message is set, ayb is incremented,
        /// then LoadModule runs. On any throw, UnloadOnFailure reverses the increment if it
        /// happened, and ModuleLoadException is thrown with the message current at that moment, so
        /// a later stage that set its own text is the one named.
        /// </summary>
        [DebuggerStepThrough]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        internal static unsafe void LoadModuleChecked(LanguageSupport* r)
        {
            bool plus = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                SetErrorMessage((NativePointer8*)r, "The C++ module failed to load.\n");
                RuntimeHelpers.PrepareConstrainedRegions();
                // The increment sits in the finally block of an empty try inside a constrained
                // region, so a thread abort cannot separate it from setting plus; plus then tells
                // the catch whether ayb needs undoing.
                try
                {
                }
                finally
                {
                    Interlocked.Increment(ref ayb);
                    plus = true;
                }

                LoadModule(r);
            }
            catch (Exception innerException)
            {
                if (plus)
                {
                    UnloadOnFailure(r, innerException);
                }

                // If UnloadOnFailure throws its nested exception, this line is not reached and
                // that exception propagates instead.
                ThrowModuleLoadException(GetErrorMessage((NativePointer8*)r), innerException);
            }
            catch
            {
                if (plus)
                {
                    UnloadOnFailure(r, null);
                }

                ThrowModuleLoadException(GetErrorMessage((NativePointer8*)r), null);
            }
        }
        /// <summary>
        /// Returns the string target of the handle at r; the result is null if no message was set,
        /// and InvalidCastException is thrown if the target is not a string.
        /// </summary>
        [SecuritySafeCritical]
        internal static unsafe string GetErrorMessage(NativePointer8* r)
        {
            IntPtr value = new IntPtr(*(long*)r);
            GCHandle gCHandle = (GCHandle)value;
            return (string)gCHandle.Target;
        }
        /// <summary>
        /// Retargets the existing handle and allocates nothing, so r must already come from
        /// AllocateNullHandle.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe NativePointer8* SetErrorMessage(NativePointer8* r, string t)
        {
            IntPtr value = new IntPtr(*(long*)r);
            GCHandle gCHandle = (GCHandle)value;
            gCHandle.Target = t;
            return r;
        }
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static unsafe void FreeHandleSlot(NativePointer8* r)
        {
            IntPtr value = new IntPtr(*(long*)r);
            GCHandle gCHandle = (GCHandle)value;
            gCHandle.Free();
            *(long*)r = 0L;
        }
        [DebuggerStepThrough]
        [SecuritySafeCritical]
        internal static unsafe NativePointer8* AllocateNullHandle(NativePointer8* r)
        {
            IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
            *(long*)r = intPtr.ToInt64();
            return r;
        }
        /// <summary>
        /// Turns the stored raw value back into a boxed GCHandle, or returns null when no cookie is
        /// set; the handle is neither freed nor checked.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static unsafe ValueType GetAppDomainCookie()
        {
            if (appDomainCookie != null)
            {
                IntPtr value = new IntPtr(appDomainCookie);
                return (ValueType)GCHandle.FromIntPtr(value);
            }

            return null;
        }
        /// <summary>
        /// Clears appDomainCookie and passes value to SetLockObject, so afterwards
        /// GetAppDomainCookie returns null and value serves as the lock object.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static unsafe void SetAppDomainCookie(object value)
        {
            appDomainCookie = null;
            SetLockObject(value);
        }

        [DebuggerStepThrough]
        [SecurityCritical]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool HasLockObject()
        {
            return GetLockObject() != null;
        }

        /// <summary>
        /// Creates the lock object on first use and restarts the count at 0 at that point. Example:
        /// the first call creates it and leaves referenceCount at 1, and a second call raises it to
        /// 2.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void IncrementLockCount()
        {
            if (!HasLockObject())
            {
                SetAppDomainCookie(new object());
                referenceCount = 0;
            }

            referenceCount++;
        }

        [DebuggerStepThrough]
        [SecurityCritical]
        internal static void DecrementLockCount()
        {
            referenceCount--;
            // ClearLockObject runs only when the last holder releases; an extra release drives the count below
            // zero and skips it.
            if (referenceCount == 0)
            {
                ClearLockObject();
            }
        }
        /// <summary>
        /// Monitor.Enter throws ArgumentNullException when no lock object exists, which is the case
        /// TryEnterLock checks for first.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void EnterLock()
        {
            Monitor.Enter(GetLockObject());
        }
        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
        /// lock, and ArgumentNullException if there is no lock object.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static void ExitLock()
        {
            Monitor.Exit(GetLockObject());
        }
        /// <summary>
        /// Returns false only when there is no lock object; otherwise Monitor.Enter blocks until
        /// the lock is free and the result is true.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool TryEnterLock()
        {
            bool result = false;
            if (HasLockObject())
            {
                EnterLock();
                result = true;
            }

            return result;
        }
        [SecurityCritical]
        [DebuggerStepThrough]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool TryExitLock()
        {
            bool result = false;
            if (HasLockObject())
            {
                ExitLock();
                result = true;
            }

            return result;
        }
        /// <summary>
        /// Counts one more holder, creating the lock object when needed, and reports whether the
        /// object now exists; each counted call is balanced by ReleaseLockCount.
        /// </summary>
        [SecurityCritical]
        [DebuggerStepThrough]
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool EnsureLockObject()
        {
            IncrementLockCount();
            return HasLockObject();
        }

        [DebuggerStepThrough]
        [SecurityCritical]
        internal static void ReleaseLockCount()
        {
            DecrementLockCount();
        }
        /// <summary>
        /// Allocates 256 bytes with Marshal.AllocHGlobal, encodes the pointer with EncodePointer
        /// and stores it in both bah and bad, with bae set to 32 pointer-sized entries. Returns 1
        /// on success, or 0 when EnsureLockObject reports no lock object, in which case the fields
        /// are left as they were.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe int _initatexit_m()
        {
            int status = 0;
            if (EnsureLockObject())
            {
                IntPtr intPtr = Marshal.AllocHGlobal(256);
                bad = (delegate*<void>*)(bah = (delegate*<void>*)EncodePointer(intPtr.ToPointer()));
                bae = 32uL;
                status = 1;
            }

            return status;
        }

        /// <summary>
        /// Same allocation for the app-domain list fields, with begin and end set equal so the list
        /// starts empty; it returns 1 whether or not EnsureLockObject succeeded.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe int _initatexit_app_domain()
        {
            if (EnsureLockObject())
            {
                IntPtr intPtr = Marshal.AllocHGlobal(256);
                __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(intPtr.ToPointer());
                __onexitend_app_domain = __onexitbegin_app_domain;
                __exit_list_size_app_domain = 32uL;
            }

            return 1;
        }

        /// <summary>
        /// Widens count to ulong and passes ptr, size and destructor unchanged to the overload that
        /// takes a ulong count.
        /// </summary>
        [SecurityCritical]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor)
        {
            __ehvec_dtor(ptr, size, (ulong)count, destructor);
        }
        /// <summary>
        /// Handle of the module that defines ThisModule, used to resolve metadata tokens against
        /// this module.
        /// </summary>
        [DebuggerStepThrough]
        internal static ModuleHandle GetThisModuleHandle()
        {
            return typeof(ThisModule).Module.ModuleHandle;
        }
        /// <summary>
        /// The incoming pointer value is a method metadata token, not an address: it is narrowed to
        /// int, resolved against this module, and replaced by the native entry point from
        /// GetFunctionPointer.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
        {
            IntPtr functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)(nint)methodToken).GetFunctionPointer();
            return (delegate*<void*>)functionPointer.ToPointer();
        }
    }
