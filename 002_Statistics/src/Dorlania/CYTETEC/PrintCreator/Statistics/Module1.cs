/*
 * Collects, in one internal partial class, the static state and native entry points that the
 * statistics code relies on, plus a few small managed helpers. The static fields hold integers, a
 * flag, b.Progress.State values and exit-list pointers, each pinned at a fixed address so pointers
 * to them held by native code stay valid. Most members are extern declarations bound to Windows, C
 * runtime, C++ library and MFC DLLs, each declared with the calling convention its native function
 * expects. The managed helpers wrap the proxy routines ddw, ddz and ddu for comparison, truth
 * tests and assignment. The last helper computes how many wide characters a buffer needs to hold a
 * converted multibyte string. None of the shown methods read or write the static fields, so no
 * call order among them is required.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using Dorlania.CYTETEC.Common.Common;
using Dorlania.CYTETEC.Common.Proxy;
using Dorlania.CYTETEC.PrintCreator.Statistics;

namespace Dorlania.CYTETEC.PrintCreator.Statistics
{
    internal partial class Module1
    {
        /// <summary>
        /// FixedAddressValueType keeps this static field at one address for its whole lifetime, so
        /// the garbage collector never moves it and a native pointer to it stays valid. The same
        /// holds for every field below that carries the attribute.
        /// </summary>
        [FixedAddressValueType]
        internal static int Initialized;

        /// <summary>
        /// Shares the b.Progress.State type with InitializedNative, InitializedPerAppDomain and
        /// InitializedPerProcess, so the same set of values applies to all four fields.
        /// </summary>
        [FixedAddressValueType]
        internal static b.Progress.State InitializedVtables;

        /// <summary>
        /// A plain bool among int and State fields; as a static it reads false until some code sets
        /// it.
        /// </summary>
        [FixedAddressValueType]
        internal static bool IsDefaultDomain;

        [FixedAddressValueType]
        internal static b.Progress.State InitializedNative;

        /// <summary>
        /// An int like Initialized; both start at zero as statics, so a zero here means no code has
        /// assigned the field yet.
        /// </summary>
        [FixedAddressValueType]
        internal static int Uninitialized;

        [FixedAddressValueType]
        internal static b.Progress.State InitializedPerAppDomain;

        [FixedAddressValueType]
        internal static b.Progress.State InitializedPerProcess;

        /// <summary>
        /// Unsigned, so any count stored here cannot go negative; it starts at zero like every
        /// static field.
        /// </summary>
        [FixedAddressValueType]
        internal static uint __exit_list_size_app_domain;

        /// <summary>
        /// Points to a slot of unmanaged function pointers that take no arguments and return
        /// nothing (delegate*&lt;void&gt;). Function pointers of this kind need the unsafe context
        /// declared here. The field starts null, as does __onexitend_app_domain below it.
        /// </summary>
        [FixedAddressValueType]
        unsafe internal static delegate*<void>* __onexitbegin_app_domain;

        [FixedAddressValueType]
        unsafe internal static delegate*<void>* __onexitend_app_domain;

        /// <summary>
        /// An untyped native pointer, so whatever it refers to is opaque to managed code; it starts
        /// null.
        /// </summary>
        [FixedAddressValueType]
        unsafe internal static void* AtExitLock;

        /// <summary>
        /// An int starting at zero; because its address is fixed, native code can update it through
        /// a pointer.
        /// </summary>
        [FixedAddressValueType]
        internal static int AtExitRefCount;

        /// <summary>
        /// DecodePointer and EncodePointer are a Windows inverse pair: a pointer passed through
        /// EncodePointer comes back unchanged from DecodePointer in the same process. The
        /// reliability contract lets the call run inside a constrained execution region without
        /// corrupting state.
        /// </summary>
        [DllImport(@"KERNEL32.dll", EntryPoint = "DecodePointer")]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        [SuppressUnmanagedCodeSecurity]
        unsafe public static extern void* DecodePointer(void* Ptr);

        /// <summary>
        /// Returns the C runtime's encoded form of a null pointer, so a stored encoded value can be
        /// compared against it without decoding first. Cdecl matches how the C runtime exports it.
        /// </summary>
        [DllImport(@"MSVCR100.dll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "_encoded_null")]
        [SuppressUnmanagedCodeSecurity]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SecurityCritical]
        unsafe public static extern void* _encoded_null();

        /// <summary>
        /// Counterpart of DecodePointer above; it carries the same reliability and security
        /// attributes, so it is callable from the same constrained regions.
        /// </summary>
        [DllImport(@"KERNEL32.dll", EntryPoint = "EncodePointer")]
        [SecurityCritical]
        [SuppressUnmanagedCodeSecurity]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        unsafe public static extern void* EncodePointer(void* Ptr);

        /// <summary>
        /// SetLastError = true makes the marshaller save the Win32 last-error code after each call,
        /// readable through Marshal.GetLastWin32Error. This import uses StdCall, while the
        /// exception imports that follow use Cdecl.
        /// </summary>
        [DllImport(@"msvcr100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

        [DllImport(@"msvcr100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void __CxxUnregisterExceptionObject(void* p0, int p1);

        [DllImport(@"MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int __CxxQueryExceptionSize();

        [DllImport(@"MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int __CxxDetectRethrow(void* p0);

        [DllImport(@"MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int __CxxRegisterExceptionObject(void* p0, void* p1);

        [DllImport(@"MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void* AllocateMemory(uint p0);

        /// <summary>
        /// The @ prefix lets the C# keyword new serve as a member name; callers write Module1.@new.
        /// It takes a byte count as uint and returns an untyped pointer.
        /// </summary>
        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void* @new(uint p0);

        /// <summary>
        /// ThisCall passes p0 as the native this pointer, so each ThisCall import in this class
        /// takes the object it acts on as its first argument.
        /// </summary>
        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void DestroyString(ATL.l* p0);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern sbyte* GetStringPointer(ATL.ag* p0);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int GetStringLength(ATL.ag* p0);

        /// <summary>
        /// Win32 parameter order: code page, flags, source bytes, source length, destination buffer
        /// and destination size in chars. A source length of -1 means read up to the terminator.
        /// With a null buffer and a size of 0, the function returns the needed char count instead
        /// of converting.
        /// </summary>
        [DllImport(@"KERNEL32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

        /// <summary>
        /// The reverse conversion. p6 is an optional default character for code points that cannot
        /// be mapped, and p7 optionally receives whether that default was used.
        /// </summary>
        [DllImport(@"kernel32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void FreeMemory(void* p0);

        [DllImport(@"msvcr100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void delete(void* p0);

        [DllImport(@"msvcr100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void ReportInvalidParameter();

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void ReleaseStringBuffer(ATL.ag* p0, int p1);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern sbyte* GetStringBuffer(ATL.ag* p0, int p1);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.l* AssignString(ATL.l* p0, sbyte* p1);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.l* ConstructString(ATL.l* p0);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern std.exception* ConstructException(std.exception* p0, std.exception* p1);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern std.exception* ConstructException(std.exception* p0, sbyte** p1);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void DestroyException(std.exception* p0);

        [DllImport(@"MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void ReportError(sbyte* p0);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void ContainerOrphanAll(std._Container_base0* p0);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int FindChar(ATL.l* p0, sbyte p1, int p2);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.l* Substring(ATL.l* p0, ATL.l* p1, int p2, int p3);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.l* AssignString(ATL.l* p0, char* p1);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.l* AssignString(ATL.l* p0, ATL.l* p1);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.ag* ConstructCString(ATL.ag* p0, ATL.IAtlStringMgr* p1);

        /// <summary>
        /// StdCall, unlike the ThisCall MFC imports around it, since it is a free function with no
        /// object argument.
        /// </summary>
        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.IAtlStringMgr* AfxGetStringManager();

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void DestroyCString(ATL.ag* p0);

        /// <summary>
        /// C runtime memmove copies p2 bytes from p1 to p0 even when the two regions overlap, and
        /// returns p0. The count is a uint, so it cannot express sizes above 4 GB.
        /// </summary>
        [DllImport(@"msvcr100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void* memmove(void* p0, void* p1, uint p2);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void ContainerSwapAll(std._Container_base0* p0, std._Container_base0* p1);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.l* ConstructString(ATL.l* p0, ATL.l* p1);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void SetFileStatus(sbyte* p0, CFileStatus* p1, ATL.CAtlTransactionManager* p2);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void CloseFile(CFile* p0);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void AbortFile(CFile* p0);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ulong GetFileLength(CFile* p0);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void AfxTryCleanup();

        /// <summary>
        /// Imported from mfcm100u.dll, not from mfc100u.dll like its MFC neighbours.
        /// </summary>
        [DllImport(@"mfcm100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern AFX_EXCEPTION_LINK* ConstructExceptionLink(AFX_EXCEPTION_LINK* p0);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int OpenFile(CFile* p0, sbyte* p1, uint p2, CFileException* p3);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int GetFileStatus(sbyte* p0, CFileStatus* p1, ATL.CAtlTransactionManager* p2);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern CException* InitializeMfcException(CException* p0);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void DestroyFile(CFile* p0);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern CFile* ConstructFile(CFile* p0);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.l* ConstructString(ATL.l* p0, sbyte* p1);

        [DllImport(@"mfc100u.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void DestroyMfcString(ATL.ag* p0);

        /// <summary>
        /// Win32 DeleteCriticalSection frees the resources of a critical section that no thread
        /// owns; the section must be initialized again before any further use.
        /// </summary>
        [DllImport(@"KERNEL32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern sbyte* GetStringBuffer(ATL.ag* p0);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern ATL.l* ConstructString(ATL.l* p0, sbyte p1, int p2);

        /// <summary>
        /// The C runtime _access returns 0 when the path allows the requested mode and -1
        /// otherwise, setting errno on failure.
        /// </summary>
        [DllImport(@"MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int _access(sbyte* p0, int p1);

        /// <summary>
        /// The argument is in milliseconds; 0 gives up the rest of the current time slice.
        /// </summary>
        [DllImport(@"KERNEL32.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void Sleep(uint p0);

        [DllImport(@"MSVCP100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int CompareString(ATL.l* p0, sbyte* p1);

        /// <summary>
        /// MethodImplOptions.Unmanaged marks a body implemented in native code inside the same
        /// image, so no DllImport is needed. PreserveSig keeps the signature exactly as declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern void* _getFiberPtrId();

        [DllImport(@"msvcr100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void _amsg_exit(int p0);

        [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void __security_init_cookie();

        /// <summary>
        /// The C runtime _cexit runs registered exit handlers and flushes streams without ending
        /// the process.
        /// </summary>
        [DllImport(@"msvcr100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void _cexit();

        [DllImport(@"MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        unsafe internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

        /// <summary>
        /// The C++ terminate calls the current terminate handler, which by default aborts the
        /// process.
        /// </summary>
        [DllImport(@"MSVCR100.dll", SetLastError = true, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, EntryPoint = "")]
        [SuppressUnmanagedCodeSecurity]
        internal static extern void terminate();

        /// <summary>
        /// MarshalAs U1 returns the bool as one byte to native callers, matching a C++ bool rather
        /// than the four-byte BOOL default. The result is the negation of ddw(o, r), so for any
        /// pair the two always disagree.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe static internal bool ProxyNotEqual(CManagedObjectProxy* o, CManagedObjectProxy* r)
        {
            return !ddw(o, r);
        }

        /// <summary>
        /// Returns the opposite of ProxyToBool for the same ddz(o) result, since each calls ddz
        /// once and only this one negates it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe static internal bool ProxyNot(CManagedObjectProxy* o)
        {
            return !ddz(o);
        }

        /// <summary>
        /// Passes ddz(o) through unchanged; the only addition is the one-byte return marshalling.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        unsafe static internal bool ProxyToBool(CManagedObjectProxy* o)
        {
            return ddz(o);
        }

        /// <summary>
        /// Casts both pointers to CManagedObjectProxy* so a single routine, ddu, serves this method
        /// and AssignBoxPlotDisp. Returning o lets one call feed another, as in AssignFont(a,
        /// AssignFont(b, c)).
        /// </summary>
        unsafe static internal CStatsFontProxy* AssignFont(CStatsFontProxy* o, CStatsFontProxy* r)
        {
            ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
            return o;
        }

        /// <summary>
        /// Same pattern as AssignFont, applied to box-plot proxies; both pointers reach ddu with
        /// their addresses unchanged by the cast.
        /// </summary>
        unsafe static internal CBoxPlotDispProxy* AssignBoxPlotDisp(CBoxPlotDispProxy* o, CBoxPlotDispProxy* r)
        {
            ddu((CManagedObjectProxy*)o, (CManagedObjectProxy*)r);
            return o;
        }

        /// <summary>
        /// Returns the wide-char buffer size for the first _count bytes of _str, plus one for a
        /// terminating null. For example, "abc" with _count 3 converts to 3 chars, so the method
        /// returns 4. With _count 0 the conversion yields 0 without throwing, and the method
        /// returns 1.
        /// </summary>
        unsafe static internal uint GetWideCharCount(sbyte* _str, uint _count)
        {
            // This guard runs before the (int) cast. Without it, 2147483648 would wrap to
            // int.MinValue, and 4294967295 would become -1, which MultiByteToWideChar reads as
            // "scan to the terminator".
            if (_count > int.MaxValue)
            {
                throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
            }
            // A null output buffer with size 0 asks only for the required length, so nothing is
            // written. The values 3 and 0 are passed as the code page and flags. A successful
            // result is never negative, so the uint cast keeps its value.
            uint num = (uint)Module1.MultiByteToWideChar(3U, 0U, _str, (int)_count, null, 0);
            // Zero signals failure only when there was input; an empty range legitimately converts
            // to nothing, so that case falls through and yields 1.
            if (num == 0U && _count != 0U)
            {
                throw new ArgumentException("Conversion from MultiByte to WideChar failed.  Please check the content of the string and/or locale settings.");
            }
            // Adds one because a call with an explicit length does not count a terminator; a
            // buffer sized from this result has room for one.
            return num + 1U;
        }
    }
}
