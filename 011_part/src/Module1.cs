/*
 * Static helpers that let managed code drive a native MFC license-management program: they reach
 * into native objects at fixed byte offsets, send Win32 messages to dialog controls, build and
 * read license XML with LINQ to XML, and run the mixed module's load, unload and exit-callback
 * machinery. Dialog handlers read the list selection through SendMessageW, record it in the shared
 * manager object with KanriSetProcessedIndex, and ask the parent window to switch pages with
 * WM_COMMAND. The license writer walks the manager's package and computer counts to emit a License
 * element holding Packages and then Computers, while the readers walk the same two sections of an
 * existing tree. Start-up state lives in fixed-address static fields. InitializeLock must succeed
 * before an exit table is allocated and before _atexit_helper can append to it, and the table
 * bounds are always stored in encoded form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using CYTETECInstallInfo;
using b;

internal partial class Module1
{
	/// <summary>
	/// Each field marked FixedAddressValueType keeps one address for the life of the module, so
	/// native code may hold pointers to it. DomainUnload swaps moduleUninitialized from 0 to 1 with
	/// Interlocked.Exchange, so its exit work runs at most once until ResetModuleUninitialized puts
	/// it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int moduleUninitialized;
	/// <summary>
	/// Progress.State for native initialization; ResetNativeInitState returns it to
	/// Progress.State.Neither.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State nativeInitState;
	/// <summary>
	/// vtablesInitialized and vtablesInitState record whether vtable set-up has run;
	/// ResetVtablesInitialized and ResetVtablesInitState return them to false and Neither.
	/// </summary>
	[FixedAddressValueType]
	internal static bool vtablesInitialized;
	[FixedAddressValueType]
	internal static b.Progress.State vtablesInitState;
	/// <summary>
	/// DomainUnload returns at once while this is 0, so no unload work runs for a domain the module
	/// never entered; ResetDomainEntered sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int domainEntered;
	/// <summary>
	/// Per-process and per-app-domain initialization are tracked in separate fields, so each can be
	/// reset on its own by its Reset method.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State perProcessInitState;
	[FixedAddressValueType]
	internal static b.Progress.State perAppDomainInitState;
	/// <summary>
	/// Counts slots in the app-domain exit table, not bytes; _initatexit_app_domain sets it to 32
	/// for a 128-byte block and _atexit_helper raises it when the table grows.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;
	/// <summary>
	/// Begin and end of the app-domain exit table are held only in EncodePointer form; any code
	/// using them has to pass them through DecodePointer first. The byte distance from begin to end
	/// divided by four is the number of registered entries.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;
	/// <summary>
	/// Holds a GCHandle as a raw pointer; GetLockHandle turns it back into a GCHandle, and
	/// CreateLock clears it before handing the new lock object to bhx.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* lockHandle;
	/// <summary>
	/// Number of lock references taken through AddLockReference and not yet dropped;
	/// RemoveLockReference runs bhz when it reaches 0, and AddLockReference resets it to 0 whenever
	/// it has to create a new lock.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// DecodePointer and EncodePointer from KERNEL32 are used as a pair: _atexit_helper decodes the
	/// stored table bounds for its arithmetic and encodes the updated bounds before storing them
	/// again.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* DecodePointer(void* Ptr);

	[DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encoded_null();

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* EncodePointer(void* Ptr);

	/// <summary>
	/// Native entry routine of the process; STAThread makes the thread that enters through it use a
	/// single-threaded COM apartment.
	/// </summary>
	[STAThread]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern uint _wWinMainCRTStartup();

	/// <summary>
	/// The imports from here on give empty library and entry names and are marked
	/// MethodImplOptions.Unmanaged to reach native code. Those declared ThisCall take the native
	/// object pointer as their first argument, in the role of the C++ this pointer, so argument
	/// order must match the native member function exactly.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern char* StringGetString([In][Out] ATL.af* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int StringGetLength([In][Out] ATL.af* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.ae* StringConstruct([In][Out] ATL.ae* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.ae* StringConstruct([In][Out] ATL.ae* param0, [In][Out] ATL.ae* param1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.ae* StringConstruct([In][Out] ATL.ae* param0, char* param1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void StringDestruct([In][Out] ATL.ae* param0);

	/// <summary>
	/// StdCall imports follow the Win32 API convention in which the callee removes the arguments;
	/// Cdecl imports such as __CxxQueryExceptionSize leave that to the caller, and mixing them up
	/// corrupts the stack.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* LocalFree(void* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int __CxxQueryExceptionSize();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxDetectRethrow(void* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void AfxThrowInvalidArgException();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint WndGetStyle([In][Out] CWnd* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CWnd* WndConstruct([In][Out] CWnd* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CWnd* WndFromHandle(HWND__* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CWnd* WndGetDlgItem([In][Out] CWnd* param0, int param1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void WndSetWindowText([In][Out] CWnd* param0, char* param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void WndMoveWindow([In][Out] CWnd* param0, int param1, int param2, int param3, int param4, int param5);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void WndMoveWindowRect([In][Out] CWnd* param0, tagRECT* param1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int WndShowWindow([In][Out] CWnd* param0, int param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void WndDefault([In][Out] CWnd* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void WndDestruct([In][Out] CWnd* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GetWindowRect(HWND__* param0, tagRECT* param1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void DeleteCriticalSection(_RTL_CRITICAL_SECTION* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CGdiObject* GdiObjectFromHandle(void* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GdiObjectAttach([In][Out] CGdiObject* param0, void* param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GdiObjectDeleteObject([In][Out] CGdiObject* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern AFX_MODULE_STATE* AfxGetModuleState();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void __CxxUnregisterExceptionObject(void* param0, int param1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GetClientRect(HWND__* param0, tagRECT* param1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void delete(void* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void StaticDestruct([In][Out] CStatic* param0);

	/// <summary>
	/// Overload taking the template as a character pointer; the managed DialogCreate further down
	/// turns a numeric template ID into this form.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int DialogCreate([In][Out] CDialog* param0, char* param1, [In][Out] CWnd* param2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int DialogDoModal([In][Out] CDialog* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HDC__* GetDC(HWND__* param0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __CxxExceptionFilter(void* param0, void* param1, int param2, void* param3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void MemFree(void* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern CDC* DcFromHandle(HDC__* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int OffsetRect(tagRECT* param0, int param1, int param2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int ReleaseDC(HWND__* param0, HDC__* param1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int AfxMessageBox(char* param0, uint param1, uint param2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern HWND__* GetDesktopWindow();

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern uint GetSysColor(int param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void DDX_Control([In][Out] CDataExchange* param0, int param1, [In][Out] CWnd* param2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __CxxRegisterExceptionObject(void* param0, void* param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ButtonDestruct([In][Out] CButton* param0);

	/// <summary>
	/// Used for almost every control query in this class. SendMessageW returns only after the
	/// target window has handled the message, and its int result carries the answer, such as an
	/// item index, a count or -1.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int SendMessageW(HWND__* param0, uint param1, uint param2, int param3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int EnableWindow(HWND__* param0, int param1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int AdjustWindowRect(tagRECT* param0, uint param1, int param2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HBRUSH__* CreateSolidBrush(uint param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HBRUSH__* WndOnCtlColor([In][Out] CWnd* param0, [In][Out] CDC* param1, [In][Out] CWnd* param2, uint param3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CRuntimeClass* DialogGetThisClass();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CDialog* DialogConstruct([In][Out] CDialog* param0, uint param1, [In][Out] CWnd* param2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void DialogDestruct([In][Out] CDialog* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HBRUSH__* GetSysColorBrush(int param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.ae* StringConstructFromSimple([In][Out] ATL.ae* param0, ATL.af* param1);

	/// <summary>
	/// U1 marshals the native one-byte bool; the default four-byte BOOL reading could pick up stray
	/// upper bytes of the return register.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static extern bool StringIsEmpty([In][Out] ATL.af* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.ae* StringAssign([In][Out] ATL.ae* param0, [In][Out] ATL.ae* param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.ae* StringAssign([In][Out] ATL.ae* param0, char* param1);

	/// <summary>
	/// The character travels as U2, one UTF-16 code unit, matching the native wide character type.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int StringFindFrom([In][Out] ATL.ae* param0, [MarshalAs(UnmanagedType.U2)] char param1, int param2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int StringFindChar([In][Out] ATL.ae* param0, [MarshalAs(UnmanagedType.U2)] char param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.ae* StringMid([In][Out] ATL.ae* param0, ATL.ae* param1, int param2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.ae* StringMid([In][Out] ATL.ae* param0, ATL.ae* param1, int param2, int param3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.ae* StringLeft([In][Out] ATL.ae* param0, ATL.ae* param1, int param2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int StringCompare([In][Out] ATL.ae* param0, char* param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int SetFileAttributesW(char* param0, uint param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int DeleteFileW(char* param0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern long _time64(long* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint WNetGetConnectionW(char* param0, char* param1, uint* param2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint GetLongPathNameW(char* param0, char* param1, uint param2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _waccess(char* param0, int param1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern CFile* FileConstruct([In][Out] CFile* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int FileOpen([In][Out] CFile* param0, char* param1, uint param2, [In][Out] CFileException* param3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void FileClose([In][Out] CFile* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void FileDestruct([In][Out] CFile* param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern uint GetModuleFileNameW(HINSTANCE__* param0, char* param1, uint param2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CException* ExceptionConstruct([In][Out] CException* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint GetFileAttributesW(char* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int WideCharToMultiByte(uint param0, uint param1, char* param2, int param3, sbyte* param4, int param5, sbyte* param6, int* param7);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int _wremove(char* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint GetPrivateProfileStringW(char* param0, char* param1, char* param2, char* param3, uint param4, char* param5);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int GetComputerNameW(char* param0, uint* param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int _localtime64_s(tm* param0, long* param1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void* MemAlloc(uint param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern uint GetDriveTypeW(char* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int CloseHandle(void* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int InitCommonControlsEx(tagINITCOMMONCONTROLSEX* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void StringArrayDestruct([In][Out] CStringArray* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int DialogOnInitDialog([In][Out] CDialog* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal static extern uint GetLastError();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void AfxEnableControlContainer(COccManager* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int GetVersionExW(_OSVERSIONINFOW* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CWinApp* WinAppConstruct([In][Out] CWinApp* param0, char* param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int WinAppInitInstance([In][Out] CWinApp* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void WinAppDestruct([In][Out] CWinApp* param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void ToolTipDestruct([In][Out] CToolTipCtrl* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* CreateMutexW(_SECURITY_ATTRIBUTES* param0, int param1, char* param2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.ae* StringConstruct([In][Out] ATL.ae* param0, char* param1, int param2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int StringCompareNoCase([In][Out] ATL.ae* param0, char* param1);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int StringReplace([In][Out] ATL.ae* param0, char* param1, char* param2);

	/// <summary>
	/// Named with @ because new is a C# keyword; it returns raw memory that
	/// SerialNoKanriCreateObject then constructs in place.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* @new(uint param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int _wrename(char* param0, char* param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U2)]
	internal unsafe static extern char StringGetAt([In][Out] ATL.af* param0, int param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern ATL.ae* StringAssign([In][Out] ATL.ae* param0, sbyte* param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void StringConcatenate(ATL.af* param0, char* param1, int param2, char* param3, int param4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.ae* StringConstruct([In][Out] ATL.ae* param0, ATL.IAtlStringMgr* param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern ATL.IAtlStringMgr* StringGetManager([In][Out] ATL.ae* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CByteArray* ByteArrayConstruct([In][Out] CByteArray* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ByteArraySetSize([In][Out] CByteArray* param0, int param1, int param2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ByteArraySetAtGrow([In][Out] CByteArray* param0, int param1, int param2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void ByteArrayDestruct([In][Out] CByteArray* param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	internal static extern int isxdigit(int param0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int wcscpy_s(char* param0, uint param1, char* param2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CPtrArray* PtrArrayConstruct([In][Out] CPtrArray* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void PtrArraySetAtGrow([In][Out] CPtrArray* param0, int param1, void* param2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void PtrArrayRemoveAt([In][Out] CPtrArray* param0, int param1, int param2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void PtrArrayDestruct([In][Out] CPtrArray* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint WNetEnumResourceW(void* param0, uint* param1, void* param2, uint* param3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	internal static extern int isupper(int param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CStringArray* StringArrayConstruct([In][Out] CStringArray* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void StringArraySetAtGrow([In][Out] CStringArray* param0, int param1, ATL.ae* param2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void StringArraySetAtGrow([In][Out] CStringArray* param0, int param1, char* param2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void StringArrayRemoveAt([In][Out] CStringArray* param0, int param1, int param2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int isdigit(int param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern uint GetPrivateProfileIntW(char* param0, char* param1, int param2, char* param3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int lstrlenW(char* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint WaitForSingleObject(void* param0, uint param1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint WNetOpenEnumW(uint param0, uint param1, uint param2, _NETRESOURCEW* param3, void** param4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int _wtoi(char* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CRuntimeClass* CmdTargetGetThisClass();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CCmdTarget* CmdTargetConstruct([In][Out] CCmdTarget* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void CmdTargetDestruct([In][Out] CCmdTarget* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint WNetCloseEnum(void* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern uint ResumeThread(void* param0);

	/// <summary>
	/// Unlike SendMessageW, PostMessageW only queues the message and returns, which lets
	/// ReadPcNameThreadProc report back without waiting for the dialog's thread.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int PostMessageW(HWND__* param0, uint param1, uint param2, int param3);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void ProgressDestruct([In][Out] CProgressCtrl* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void DialogOnCancel([In][Out] CDialog* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void DialogOnOK([In][Out] CDialog* param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int IsWindow(HWND__* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int StringFindString([In][Out] ATL.ae* param0, char* param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.ae* StringMakeUpper([In][Out] ATL.ae* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern ATL.ae* StringTrim([In][Out] ATL.ae* param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int WndGetWindowTextLength([In][Out] CWnd* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void WndGetWindowText([In][Out] CWnd* param0, [In][Out] ATL.ae* param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int WndEnableWindow([In][Out] CWnd* param0, int param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern CWnd* WndSetFocus([In][Out] CWnd* param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void WndScrollWindow([In][Out] CWnd* param0, int param1, int param2, int param3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int WndCheckButton([In][Out] CWnd* param0, int param1, int param2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int WndRedraw([In][Out] CWnd* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern CClientDC* ClientDcConstruct([In][Out] CClientDC* param0, [In][Out] CWnd* param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void ClientDcDestruct([In][Out] CClientDC* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int GetTextMetricsW(HDC__* param0, tagTEXTMETRICW* param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HIMC__* ImmAssociateContext(HWND__* param0, HIMC__* param1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern HWND__* GetFocus();

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern HWND__* GetParent(HWND__* param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern int DialogPreTranslateMessage([In][Out] CDialog* param0, tagMSG* param1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ComboGetLBText([In][Out] CComboBox* param0, int param1, [In][Out] ATL.ae* param2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ComboDestruct([In][Out] CComboBox* param0);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int wcstol(char* param0, char** param1, int param2);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int ListGetItemRect([In][Out] CListCtrl* param0, int param1, tagRECT* param2, uint param3);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int ListSetItemState([In][Out] CListCtrl* param0, int param1, uint param2, uint param3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern ATL.ae* ListGetItemText([In][Out] CListCtrl* param0, ATL.ae* param1, int param2, int param3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int ListSetItemText([In][Out] CListCtrl* param0, int param1, int param2, char* param3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ListInsertItem([In][Out] CListCtrl* param0, uint param1, int param2, char* param3, uint param4, uint param5, int param6, int param7);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ListHitTest([In][Out] CListCtrl* param0, CPoint param1, uint* param2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void ListDestruct([In][Out] CListCtrl* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CToolTipCtrl* ToolTipConstruct([In][Out] CToolTipCtrl* param0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int ToolTipAddTool([In][Out] CToolTipCtrl* param0, [In][Out] CWnd* param1, char* param2, tagRECT* param3, uint param4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void ToolTipDelTool([In][Out] CToolTipCtrl* param0, [In][Out] CWnd* param1, uint param2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void EditDestruct([In][Out] CEdit* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int IsWindowVisible(HWND__* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* GlobalHandle(void* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int MessageBeep(uint param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	internal unsafe static extern void* GlobalFree(void* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int GlobalUnlock(void* param0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* GlobalAlloc(uint param0, uint param1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern void* GlobalLock(void* param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal unsafe static extern void* _getFiberPtrId();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _amsg_exit(int param0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint param0);

	/// <summary>
	/// Called from DefaultDomainExit only when apj is set, to run the C runtime's exit processing
	/// without ending the process.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal unsafe static extern int __FrameUnwindFilter([In][Out] _EXCEPTION_POINTERS* param0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
	internal static extern void terminate();

	/// <summary>
	/// ObjectSerialize, ObjectAssertValid and ObjectDump accept their arguments and do nothing, so
	/// calling them leaves the object, archive and dump context unchanged.
	/// </summary>
	internal unsafe static void ObjectSerialize([In][Out] CObject* p, [In][Out] CArchive* ar)
	{
	}

	internal unsafe static void ObjectAssertValid([In][Out] CObject* p)
	{
	}

	internal unsafe static void ObjectDump([In][Out] CObject* p, [In][Out] CDumpContext* dc)
	{
	}

	/// <summary>
	/// Registers arg with _atexit_m so it runs with the module's exit callbacks; its address is
	/// taken as an unmanaged function pointer, so arg has to be a static method with no parameters
	/// and no result.
	/// </summary>
	internal unsafe static void RegisterExitHandler()
	{
		_atexit_m((delegate*<void>)(&arg));
	}

	/// <summary>
	/// Empty data exchange: a plain window binds no controls.
	/// </summary>
	internal unsafe static void WndDoDataExchange([In][Out] CWnd* p, [In][Out] CDataExchange* pDX)
	{
	}

	/// <summary>
	/// Reads the window handle stored 32 bytes into the native object and passes FALSE to
	/// EnableWindow; WndEnable below is the same call with TRUE.
	/// </summary>
	internal unsafe static void WndDisable([In][Out] CWnd* p)
	{
		EnableWindow(*(HWND__**)((nint)p + 32), 0);
	}

	internal unsafe static void WndEnable([In][Out] CWnd* p)
	{
		EnableWindow(*(HWND__**)((nint)p + 32), 1);
	}

	/// <summary>
	/// Narrows the template ID to 16 bits and passes it as a pointer value, the Win32
	/// integer-resource convention, so IDs above 65535 lose their high bits: 70000 becomes 4464.
	/// </summary>
	internal unsafe static int DialogCreate([In][Out] CDialog* p, uint nIDTemplate, [In][Out] CWnd* pParentWnd)
	{
		return DialogCreate(p, (char*)(ushort)nIDTemplate, pParentWnd);
	}

	/// <summary>
	/// Nothing is prepared here; the dialog's controls are bound in CheckMessageBoxDoDataExchange.
	/// </summary>
	internal unsafe static void CheckMessageBoxInitialize([In][Out] CCheckMessageBox* p)
	{
	}

	/// <summary>
	/// Binds four control IDs to control objects embedded in the dialog at 116-byte steps from
	/// offset 156: 156, 272, 388 and 504. Offset 504 plus the 32-byte handle slot gives 536, the
	/// handle CheckMessageBoxOnNoDisplayCheck reads, so these offsets must change together.
	/// </summary>
	internal unsafe static void CheckMessageBoxDoDataExchange([In][Out] CCheckMessageBox* p, [In][Out] CDataExchange* pDX)
	{
		DDX_Control(pDX, 1, (CWnd*)((nint)p + 156));
		DDX_Control(pDX, 1011, (CWnd*)((nint)p + 272));
		DDX_Control(pDX, 2138, (CWnd*)((nint)p + 388));
		DDX_Control(pDX, 2139, (CWnd*)((nint)p + 504));
	}

	/// <summary>
	/// Message table for this dialog comes from asb.
	/// </summary>
	internal unsafe static AFX_MSGMAP* CheckMessageBoxGetMessageMap([In][Out] CCheckMessageBox* p)
	{
		return asb();
	}

	/// <summary>
	/// Sends BM_GETCHECK (240) to the control bound to ID 2139 and stores the returned check state
	/// at offset 624, where 0 means unchecked and 1 checked. WndDefault then gives the message
	/// being handled its default processing.
	/// </summary>
	internal unsafe static void CheckMessageBoxOnNoDisplayCheck([In][Out] CCheckMessageBox* p)
	{
		HWND__* hWnd = *(HWND__**)((nint)p + 536);
		*(int*)((nint)p + 624) = SendMessageW(hWnd, 240u, 0u, 0);
		WndDefault((CWnd*)p);
	}

	/// <summary>
	/// Supplies the dialog class as the base in this class's CRuntimeClass chain.
	/// </summary>
	internal unsafe static CRuntimeClass* GetDialogBaseClass()
	{
		return DialogGetThisClass();
	}

	/// <summary>
	/// Copies exactly the reported number of characters, not up to a terminator, so embedded nulls
	/// survive. The length is reinterpreted as unsigned before the check, so a length of -1 becomes
	/// 4294967295 and is rejected with ArgumentOutOfRangeException instead of reaching the string
	/// constructor.
	/// </summary>
	internal unsafe static string StringToManaged(ATL.ae* _from_obj)
	{
		uint num = (uint)StringGetLength(unchecked((ATL.af*)_from_obj));
		char* p = StringGetString(unchecked((ATL.af*)_from_obj));
		if (num > int.MaxValue)
		{
			throw new ArgumentOutOfRangeException("Size of string exceeds INT_MAX.");
		}
		return new string(p, 0, (int)num);
	}

	/// <summary>
	/// Converts the null-terminated UTF-16 serial number to a managed string and lets
	/// InstallInfoXml work out the count; a null pointer becomes a null string argument.
	/// </summary>
	internal unsafe static int GetLicenseCount(char* serialNumber)
	{
		return InstallInfoXml.GetLicenseCountFromSerialNumber(Marshal.PtrToStringUni((IntPtr)serialNumber));
	}

	/// <summary>
	/// Clears bit 0 of the attributes, FILE_ATTRIBUTE_READONLY, because DeleteFileW refuses
	/// read-only files; the result is DeleteFileW's, nonzero on success.
	/// </summary>
	internal unsafe static int DeleteFileForce(char* filePath)
	{
		SetFileAttributesW(filePath, GetFileAttributesW(filePath) & 0xFFFFFFFEu);
		return DeleteFileW(filePath);
	}

	/// <summary>
	/// Frees, through MemFree, the buffer whose pointer sits in the first slot of A_0.
	/// </summary>
	internal unsafe static void CharBufferDestruct([In][Out] msclr.interop.details.di* A_0)
	{
		MemFree(*(void**)A_0);
	}

	/// <summary>
	/// Reads UTF-16 up to the first null character; a null pointer gives null.
	/// </summary>
	internal unsafe static string CharPtrToManaged(char* _from_object)
	{
		return Marshal.PtrToStringUni((IntPtr)_from_object);
	}

	/// <summary>
	/// GetAppFlag1 through GetAppFlag32 each mask one bit of the integer at offset 172 and return
	/// the masked value, not 0 or 1: for a stored value of 12, GetAppFlag8 returns 8, GetAppFlag4
	/// returns 4 and GetAppFlag1 returns 0.
	/// </summary>
	internal unsafe static int GetAppFlag1([In][Out] CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 1;
	}

	internal unsafe static int GetAppFlag2([In][Out] CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 2;
	}

	internal unsafe static int GetAppFlag4([In][Out] CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 4;
	}

	internal unsafe static int GetAppFlag8([In][Out] CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 8;
	}

	internal unsafe static int GetAppFlag16([In][Out] CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 0x10;
	}

	internal unsafe static int GetAppFlag32([In][Out] CWinApp* p)
	{
		return *(int*)((nint)p + 172) & 0x20;
	}

	/// <summary>
	/// Fixed answers whatever the application object holds: no flags here and a null handle in the
	/// next method.
	/// </summary>
	internal unsafe static uint AppGetDefaultFlags([In][Out] CWinApp* p)
	{
		return 0u;
	}

	internal unsafe static void* AppGetDefaultHandle([In][Out] CWinApp* p)
	{
		return null;
	}

	/// <summary>
	/// A fixed wait of 5000 milliseconds, five seconds, independent of p.
	/// </summary>
	internal unsafe static uint AppGetWaitMilliseconds([In][Out] CWinApp* p)
	{
		return 5000u;
	}

	/// <summary>
	/// Destruction is handed wholly to the base application destructor; nothing of its own is
	/// released here.
	/// </summary>
	internal unsafe static void LicenceControlAppDestruct([In][Out] CLicenceControlApp* p)
	{
		WinAppDestruct((CWinApp*)p);
	}

	/// <summary>
	/// Looks in licenseXml's Packages for the first child whose Id attribute equals package's Id by
	/// ordinal, case-sensitive comparison and adds that child's elements to package. A null
	/// argument, a missing Packages element or no match leaves package unchanged. When neither side
	/// has an Id, string.Equals(null, null) is true, so the first child lacking Id matches.
	/// </summary>
	internal unsafe static void LicenseReaderMergePackage([In][Out] CLicenseReader* p, XElement package, XElement licenseXml)
	{
		if (package != null && licenseXml != null)
		{
			XElement xElement = licenseXml.Element(XmlElementName.Packages);
			if (xElement != null)
			{
				string a = (string)package.Attribute(XmlAttributeName.Id);
				using (IEnumerator<XElement> enumerator = xElement.Elements().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						XElement current = enumerator.Current;
						if (string.Equals((string)current.Attribute(XmlAttributeName.Id), a))
						{
							package.Add((object)current.Elements());
							// Stopping here means a single matching package contributes children
							// even if the same Id appears twice.
							break;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Every child of Computers goes to avp before any child of Packages goes to avq, both with the
	/// same serialNoKanri; a null root, or a missing section, skips that part without error.
	/// </summary>
	internal unsafe static void LicenseReaderReadRoot([In][Out] CLicenseReader* p, XElement rootElement, [In][Out] CSerialNoKanri* serialNoKanri)
	{
		if (rootElement != null)
		{
			XElement xElement = rootElement.Element(XmlElementName.Computers);
			if (xElement != null)
			{
				using (IEnumerator<XElement> enumerator = xElement.Elements().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						XElement current = enumerator.Current;
						avp(p, current, serialNoKanri);
					}
				}
			}
			XElement xElement2 = rootElement.Element(XmlElementName.Packages);
			if (xElement2 != null)
			{
				using (IEnumerator<XElement> enumerator = xElement2.Elements().GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						XElement current = enumerator.Current;
						avq(p, current, serialNoKanri);
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds the license tree, hands it to awj with the data path, and runs awk on the same path
	/// only when awj reports nonzero. The result is awj's, or 0 when no tree was built.
	/// </summary>
	internal unsafe static int LicenseWriterWrite([In][Out] CLicenseWriter* p, char* cytetecDataPath, [In][Out] CSerialNoKanri* serialNoKanri)
	{
		int num = 0;
		XElement xElement = LicenseWriterCreateLicenseElement(p, serialNoKanri);
		if (xElement == null)
		{
			return 0;
		}
		num = awj(p, cytetecDataPath, xElement);
		if (num != 0)
		{
			awk(p, cytetecDataPath);
		}
		return num;
	}

	/// <summary>
	/// The License element holds Packages first and Computers second, the order of the array passed
	/// to the constructor.
	/// </summary>
	internal unsafe static XElement LicenseWriterCreateLicenseElement([In][Out] CLicenseWriter* p, [In][Out] CSerialNoKanri* serialNoKanri)
	{
		return new XElement(XmlElementName.License, new object[2]
		{
			LicenseWriterCreatePackagesElement(p, serialNoKanri),
			LicenseWriterCreateComputersElement(p, serialNoKanri)
		});
	}

	/// <summary>
	/// Calls awc for each package index from 0 to KanriGetPackageCount minus one and keeps only
	/// non-null results; a count of 0 or less gives an empty Packages element. With a count of 3
	/// where awc returns null for index 1, Packages ends with two children.
	/// </summary>
	internal unsafe static XElement LicenseWriterCreatePackagesElement([In][Out] CLicenseWriter* p, [In][Out] CSerialNoKanri* serialNoKanri)
	{
		int num = 0;
		XElement xElement = new XElement(XmlElementName.Packages);
		int num2 = KanriGetPackageCount(serialNoKanri);
		if (0 < num2)
		{
			while (true)
			{
				XElement xElement2 = awc(p, serialNoKanri, num);
				if (xElement2 != null)
				{
					xElement.Add((object)xElement2);
				}
				num++;
				if (num >= num2)
				{
					break;
				}
			}
		}
		return xElement;
	}

	/// <summary>
	/// Same pattern as the packages builder, over the serial count of one CdRom object through awe;
	/// a null object gives null instead of an empty element.
	/// </summary>
	internal unsafe static XElement LicenseWriterCreateSerialNumbersElement([In][Out] CLicenseWriter* p, [In][Out] CSerialNoKanriCdRom* pSerialNoKanriCdRom)
	{
		if (pSerialNoKanriCdRom == null)
		{
			return null;
		}
		int num = 0;
		XElement xElement = new XElement(XmlElementName.SerialNumbers);
		int num2 = CdRomGetSerialCount(pSerialNoKanriCdRom);
		if (0 < num2)
		{
			while (true)
			{
				XElement xElement2 = awe(p, pSerialNoKanriCdRom, num);
				if (xElement2 != null)
				{
					xElement.Add((object)xElement2);
				}
				num++;
				if (num >= num2)
				{
					break;
				}
			}
		}
		return xElement;
	}

	/// <summary>
	/// Mirrors the packages builder with KanriGetComputerCount and awh; null results from awh are
	/// dropped.
	/// </summary>
	internal unsafe static XElement LicenseWriterCreateComputersElement([In][Out] CLicenseWriter* p, [In][Out] CSerialNoKanri* serialNoKanri)
	{
		int num = 0;
		XElement xElement = new XElement(XmlElementName.Computers);
		int num2 = KanriGetComputerCount(serialNoKanri);
		if (0 < num2)
		{
			while (true)
			{
				XElement xElement2 = awh(p, serialNoKanri, num);
				if (xElement2 != null)
				{
					xElement.Add((object)xElement2);
				}
				num++;
				if (num >= num2)
				{
					break;
				}
			}
		}
		return xElement;
	}

	/// <summary>
	/// The element count is read at offset 8 and the data pointer at offset 4, one byte per
	/// element. Index 0 to count-1 yields a pointer into the data; any other index, negatives
	/// included, goes to AfxThrowInvalidArgException.
	/// </summary>
	internal unsafe static byte* ByteArrayElementAt([In][Out] CByteArray* p, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((nint)p + 8))
		{
			return *(byte**)((nint)p + 4) + nIndex;
		}
		AfxThrowInvalidArgException();
		return null;
	}

	internal unsafe static void FreeObject(void* A_0)
	{
		delete(A_0);
	}

	/// <summary>
	/// Plain field reads: remaining term days at offset 8 here, license count at offset 12 in the
	/// next method.
	/// </summary>
	internal unsafe static int SerialNoGetRemainingTermDays([In][Out] CSerialNo* p)
	{
		return *(int*)((nint)p + 8);
	}

	internal unsafe static int SerialNoGetLicenseCount([In][Out] CSerialNo* p)
	{
		return *(int*)((nint)p + 12);
	}

	/// <summary>
	/// Types 1 through 4 go to awy; every other type, including 0 and negatives, goes to awx with
	/// identical arguments.
	/// </summary>
	internal unsafe static int SerialNoSet([In][Out] CSerialNo* p, int serialNumberType, char* packageId, int Type, int LicenseCnt, [In][Out] ATL.ae* SerialNoStr, char* SerialNoStrMoto)
	{
		if (serialNumberType > 0 && serialNumberType <= 4)
		{
			return awy(p, serialNumberType, packageId, Type, LicenseCnt, SerialNoStr, SerialNoStrMoto);
		}
		return awx(p, serialNumberType, packageId, Type, LicenseCnt, SerialNoStr, SerialNoStrMoto);
	}

	/// <summary>
	/// Counts characters by scanning to the null terminator and halving the byte distance, since
	/// each char is two bytes: "AB12" spans 8 bytes, giving 4. Every character must pass isdigit or
	/// isupper, so "AB12" returns 1 and "Ab12" returns 0; an empty string returns 1.
	/// </summary>
	internal unsafe static int SerialNoIsValidFormat([In][Out] CSerialNo* p, char* Str)
	{
		char* ptr = Str;
		while (*ptr != '\0')
		{
			ptr++;
		}
		int length = (int)((nint)ptr - (nint)Str >> 1);
		for (int num = 0; num < length; num++)
		{
			if (isdigit(Str[num]) == 0 && isupper(Str[num]) == 0)
			{
				return 0;
			}
		}
		return 1;
	}

	/// <summary>
	/// Replaces the string kept at offset 16 of p with strMoto; SerialNoAssign copies the same
	/// slot.
	/// </summary>
	internal unsafe static void SerialNoSetSourceString([In][Out] CSerialNo* p, char* strMoto)
	{
		StringAssign((ATL.ae*)((nint)p + 16), strMoto);
	}

	/// <summary>
	/// When axd reports nonzero the effective count is 0; otherwise the stored license count at
	/// offset 12 is returned.
	/// </summary>
	internal unsafe static int SerialNoGetEffectiveLicenseCount([In][Out] CSerialNo* p)
	{
		if (axd(p) != 0)
		{
			return 0;
		}
		return *(int*)((nint)p + 12);
	}

	/// <summary>
	/// Status comes straight from axl; CdRomIsComputerSelected and CdRomIsMemberEnabled read it too
	/// and treat -1 specially.
	/// </summary>
	internal unsafe static int CdRomGetStatus([In][Out] CSerialNoKanriCdRom* p)
	{
		return axl(p);
	}

	/// <summary>
	/// Element count of the pointer array at offset 116, stored 8 bytes into it at 124.
	/// </summary>
	internal unsafe static int CdRomGetSerialCount([In][Out] CSerialNoKanriCdRom* p)
	{
		return *(int*)((nint)p + 124);
	}

	/// <summary>
	/// Parses the string at offset 112 with _wtoi: "12abc" yields 12 and text that does not start
	/// with a number yields 0.
	/// </summary>
	internal unsafe static int CdRomGetVersionNumber([In][Out] CSerialNoKanriCdRom* p)
	{
		return _wtoi(StringGetString((ATL.af*)((nint)p + 112)));
	}

	/// <summary>
	/// Destroys the array through the plain pointer-array destructor.
	/// </summary>
	internal unsafe static void SerialArrayDestruct([In][Out] dw* p)
	{
		PtrArrayDestruct((CPtrArray*)p);
	}

	/// <summary>
	/// Appends by calling SetAtGrow at the current element count, read at 124 (116 + 8), so the new
	/// pointer lands one past the last entry. A null pointer is skipped, yet 1 is returned either
	/// way.
	/// </summary>
	internal unsafe static int CdRomAddSerial([In][Out] CSerialNoKanriCdRom* p, CSerialNo* pNewSerialNo)
	{
		if (pNewSerialNo != null)
		{
			PtrArraySetAtGrow((CPtrArray*)((nint)p + 116), *(int*)((nint)p + 116 + 8), (void*)pNewSerialNo);
		}
		return 1;
	}

	/// <summary>
	/// With SelComputerNameNo -3 the answer follows the status: 1 only when axl returns -1.
	/// Otherwise -1 means not selected (0) and any other number means selected (1), so 5 returns 1
	/// whatever the status.
	/// </summary>
	internal unsafe static int CdRomIsComputerSelected([In][Out] CSerialNoKanriCdRom* p, int SelComputerNameNo)
	{
		int num = axl(p);
		if (SelComputerNameNo != -3)
		{
			int result;
			if (SelComputerNameNo == -1)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result;
		}
		return (num == -1) ? 1 : 0;
	}

	/// <summary>
	/// Order of checks matters: status -1 enables every member, a status below 1 enables none,
	/// Index -2 returns the value at offset 156, and an index from 0 to count-1 (count at 144)
	/// reports whether that byte of the array at 136 is nonzero. Any other index returns 0, so the
	/// byte lookup only sees valid indexes.
	/// </summary>
	internal unsafe static int CdRomIsMemberEnabled([In][Out] CSerialNoKanriCdRom* p, int Index)
	{
		int num = axl(p);
		if (num == -1)
		{
			return 1;
		}
		if (num < 1)
		{
			return 0;
		}
		if (Index == -2)
		{
			return *(int*)((nint)p + 156);
		}
		if (Index >= 0 && Index <= *(int*)((nint)p + 144) - 1)
		{
			int result;
			if (*ByteArrayElementAt((CByteArray*)((nint)p + 136), Index) == 0)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result;
		}
		return 0;
	}

	/// <summary>
	/// Keeps the package ID text at offset 80 and its numeric form from atp at offset 84, which
	/// CdRomGetPackageIdNumber returns; setting both here keeps them in step.
	/// </summary>
	internal unsafe static void CdRomSetPackageId([In][Out] CSerialNoKanriCdRom* p, char* packageId)
	{
		StringAssign((ATL.ae*)((nint)p + 80), packageId);
		*(int*)((nint)p + 84) = atp(packageId);
	}

	internal unsafe static void CdRomSetMasterName([In][Out] CSerialNoKanriCdRom* p, char* masterName)
	{
		StringAssign((ATL.ae*)((nint)p + 100), masterName);
	}

	/// <summary>
	/// Works through the manager pointer at offset 168 and does nothing when it is null. The
	/// computer is looked up case-insensitively; if missing, ayy is asked to add it and the lookup
	/// repeats, and only a found index reaches aye with 1.
	/// </summary>
	internal unsafe static void CdRomAddComputer([In][Out] CSerialNoKanriCdRom* p, char* computerName)
	{
		CSerialNoKanri* storeLicenseComputer = *(CSerialNoKanri**)((nint)p + 168);
		if (storeLicenseComputer == null)
		{
			return;
		}
		int num = KanriFindComputer(storeLicenseComputer, computerName, -1);
		if (num < 0)
		{
			ayy(*(CSerialNoKanri**)((nint)p + 168), computerName);
			num = KanriFindComputer(*(CSerialNoKanri**)((nint)p + 168), computerName, -1);
			if (num < 0)
			{
				return;
			}
		}
		aye(p, num, 1);
	}

	internal unsafe static int CdRomGetUseLocalComputer([In][Out] CSerialNoKanriCdRom* p)
	{
		return *(int*)((nint)p + 156);
	}

	/// <summary>
	/// Written directly; CdRomIsMemberEnabled returns this value for Index -2 and
	/// CdRomGetUseLocalComputer reads it back.
	/// </summary>
	internal unsafe static void CdRomSetUseLocalComputer([In][Out] CSerialNoKanriCdRom* p, int useLocalComputer)
	{
		*(int*)((nint)p + 156) = useLocalComputer;
	}

	internal unsafe static int CdRomGetPackageIdNumber([In][Out] CSerialNoKanriCdRom* p)
	{
		return *(int*)((nint)p + 84);
	}

	internal unsafe static CObject* SerialNoKanriCreateObject()
	{
		CSerialNoKanri* ptr = (CSerialNoKanri*)@new(120u);
		bool flag = false;
		CSerialNoKanri* result;
		try
		{
			result = (ptr != null) ? ayr(ptr) : null;
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				___CxxCallUnwindDelDtor((delegate*<void*, void>)(&FreeObject), (void*)ptr);
			}
		}
		return (CObject*)result;
	}

	/// <summary>
	/// The manager's run-time class names the command-target class as its base.
	/// </summary>
	internal unsafe static CRuntimeClass* SerialNoKanriGetBaseClass()
	{
		return CmdTargetGetThisClass();
	}

	/// <summary>
	/// Index of the entry the dialogs last picked; the list handlers write it and
	/// KanriGetProcessedIndex reads it back. No range check is made, so -1 can be stored.
	/// </summary>
	internal unsafe static void KanriSetProcessedIndex([In][Out] CSerialNoKanri* p, int Index)
	{
		*(int*)((nint)p + 72) = Index;
	}

	internal unsafe static int KanriGetProcessedIndex([In][Out] CSerialNoKanri* p)
	{
		return *(int*)((nint)p + 72);
	}

	/// <summary>
	/// Element count of the package pointer array at offset 32 (32 + 8), the same slot
	/// KanriAddPackage appends at.
	/// </summary>
	internal unsafe static int KanriGetPackageCount([In][Out] CSerialNoKanri* p)
	{
		return *(int*)((nint)p + 40);
	}

	/// <summary>
	/// Element count of the computer-name array starting at offset 52 (52 + 8).
	/// </summary>
	internal unsafe static int KanriGetComputerCount([In][Out] CSerialNoKanri* p)
	{
		return *(int*)((nint)p + 60);
	}

	/// <summary>
	/// Stores and returns a restore index at offset 76 exactly as given.
	/// </summary>
	internal unsafe static void KanriSetRestoreSpec([In][Out] CSerialNoKanri* p, int Index)
	{
		*(int*)((nint)p + 76) = Index;
	}

	internal unsafe static int KanriGetRestoreSpec([In][Out] CSerialNoKanri* p)
	{
		return *(int*)((nint)p + 76);
	}

	/// <summary>
	/// Scans names 0 to count-1 of the array at 52 (data pointer at 56, four bytes per entry),
	/// skipping position Index, and returns the first case-insensitive match or -1. Passing -1 as
	/// Index skips nothing; passing a known position checks for the name elsewhere, so names [PC1,
	/// pc1] with Index 0 give 1.
	/// </summary>
	internal unsafe static int KanriFindComputer([In][Out] CSerialNoKanri* p, char* ComputerName, int Index)
	{
		int num = *(int*)((nint)p + 60);
		for (int num2 = 0; num2 < num; num2++)
		{
			if (num2 != Index)
			{
				if (num2 < 0 || num2 >= *(int*)((nint)p + 52 + 8))
				{
					AfxThrowInvalidArgException();
					return -1;
				}
				if (StringCompareNoCase((ATL.ae*)(num2 * 4 + *(nint*)((nint)p + 52 + 4)), ComputerName) == 0)
				{
					return num2;
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Index outside 0..count is ignored without error. An index in that range but not below the
	/// array size at offset 60 goes to AfxThrowInvalidArgException; since both limits read offset
	/// 60, Index equal to count takes that path.
	/// </summary>
	internal unsafe static void KanriSetComputerName([In][Out] CSerialNoKanri* p, int Index, char* ComputerName)
	{
		if (Index >= 0 && Index <= *(int*)((nint)p + 60))
		{
			if (Index < *(int*)((nint)p + 52 + 8))
			{
				StringAssign((ATL.ae*)(Index * 4 + *(nint*)((nint)p + 52 + 4)), ComputerName);
			}
			else
			{
				AfxThrowInvalidArgException();
			}
		}
	}

	/// <summary>
	/// A flag at offset 84 stored and returned as given.
	/// </summary>
	internal unsafe static int KanriGetNoNextDisp([In][Out] CSerialNoKanri* p)
	{
		return *(int*)((nint)p + 84);
	}

	internal unsafe static void KanriSetNoNextDisp([In][Out] CSerialNoKanri* p, int NoNextDisp)
	{
		*(int*)((nint)p + 84) = NoNextDisp;
	}

	/// <summary>
	/// Appends at the current element count, offset 40, without a null check, and always returns 1.
	/// </summary>
	internal unsafe static int KanriAddPackage([In][Out] CSerialNoKanri* p, [In][Out] CSerialNoKanriCdRom* pSerialNoKanriCdRom)
	{
		PtrArraySetAtGrow((CPtrArray*)((nint)p + 32), *(int*)((nint)p + 32 + 8), (void*)pSerialNoKanriCdRom);
		return 1;
	}

	/// <summary>
	/// Compares str1 with str2's character buffer through StringCompare and reports true only for a
	/// result of 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringEquals([In][Out] ATL.ae* str1, ATL.ae* str2)
	{
		return StringCompare(str1, StringGetString(unchecked((ATL.af*)str2))) == 0;
	}

	/// <summary>
	/// Inverse of StringEquals, computed as a 0 or 1 integer and then turned into bool.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringNotEquals([In][Out] ATL.ae* str1, ATL.ae* str2)
	{
		int result;
		if (StringCompare(str1, StringGetString(unchecked((ATL.af*)str2))) == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Like ByteArrayElementAt but with four-byte entries: index 3 yields the data pointer at
	/// offset 4 plus 12.
	/// </summary>
	internal unsafe static CSerialNo** SerialArrayElementAt([In][Out] dw* p, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((nint)p + 8))
		{
			return (CSerialNo**)(nIndex * 4 + *(nint*)((nint)p + 4));
		}
		AfxThrowInvalidArgException();
		return null;
	}

	/// <summary>
	/// Destroyed as a plain pointer array, like SerialArrayDestruct.
	/// </summary>
	internal unsafe static void PackageArrayDestruct([In][Out] dx* p)
	{
		PtrArrayDestruct((CPtrArray*)p);
	}

	/// <summary>
	/// Among the children of the element held by the handle at offset 4, finds the first whose
	/// CdRomId and CdRomVer attributes both equal the arguments exactly and returns its Id
	/// attribute. Null comes back when no element is held, nothing matches or the match has no Id.
	/// A missing attribute matches only a null argument pointer, because both convert to null.
	/// </summary>
	internal unsafe static string OldCytetecIdReaderFindId([In][Out] COldCytetecIdXmlReader* p, char* cdRomId, char* cdRomVer)
	{
		eh* idInfoElement = (eh*)((nint)p + 4);
		if (XElementHandleGet(idInfoElement) == null)
		{
			return null;
		}
		string idToFind = Marshal.PtrToStringUni((IntPtr)cdRomId);
		string verToFind = Marshal.PtrToStringUni((IntPtr)cdRomVer);
		using (IEnumerator<XElement> enumerator = XElementHandleTarget(idInfoElement).Elements().GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				XElement current = enumerator.Current;
				string a = (string)current.Attribute(XmlAttributeName.CdRomId);
				string version = (string)current.Attribute(XmlAttributeName.CdRomVer);
				if (string.Equals(a, idToFind) && string.Equals(version, verToFind))
				{
					string result = (string)current.Attribute(XmlAttributeName.Id);
					return result;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Keeps a managed XElement reachable from native memory: a normal GCHandle with no target is
	/// allocated and its IntPtr stored in the first pointer slot of p. Construct must run before
	/// Assign, Get or Target; Destruct frees the handle and nulls the slot, after which those calls
	/// need a fresh Construct.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static eh* XElementHandleConstruct([In][Out] eh* p)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(void**)p = handle.ToPointer();
		return p;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void XElementHandleDestruct([In][Out] eh* p)
	{
		IntPtr value = new IntPtr(*(void**)p);
		GCHandle.FromIntPtr(value).Free();
		*(void**)p = null;
	}

	/// <summary>
	/// Retargets the existing handle instead of allocating a new one, so repeated assignment leaves
	/// one handle per slot.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static eh* XElementHandleAssign([In][Out] eh* p, [In][Out] XElement t)
	{
		IntPtr value = new IntPtr(*(void**)p);
		GCHandle handle = GCHandle.FromIntPtr(value);
		handle.Target = t;
		return p;
	}

	/// <summary>
	/// XElementHandleGet and XElementHandleTarget read the same target; a handle with no target
	/// returns null.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static XElement XElementHandleGet([In][Out] eh* p)
	{
		IntPtr value = new IntPtr(*(void**)p);
		return (XElement)GCHandle.FromIntPtr(value).Target;
	}

	[SecuritySafeCritical]
	internal unsafe static XElement XElementHandleTarget([In][Out] eh* p)
	{
		IntPtr value = new IntPtr(*(void**)p);
		return (XElement)GCHandle.FromIntPtr(value).Target;
	}

	/// <summary>
	/// Base run-time class for the name-reading dialog comes from ask.
	/// </summary>
	internal unsafe static CRuntimeClass* ReadPcNameDialogGetBaseClass()
	{
		return ask();
	}

	/// <summary>
	/// Binds control ID 1013 to the control object at offset 164.
	/// </summary>
	internal unsafe static void ReadPcNameDialogDoDataExchange([In][Out] CReadPCNameDialog* p, [In][Out] CDataExchange* pDX)
	{
		DDX_Control(pDX, 1013, (CWnd*)((nint)p + 164));
	}

	/// <summary>
	/// Runs ayw and then ayx on the manager at offset 160, which ReadPcNameDialogSetKanri must have
	/// stored first. When ayx returns 0 the dialog closes at once through OnOK; otherwise it stays
	/// open.
	/// </summary>
	internal unsafe static void ReadPcNameDialogOnStart([In][Out] CReadPCNameDialog* p)
	{
		ayw(*(CSerialNoKanri**)((nint)p + 160));
		if (ayx(*(CSerialNoKanri**)((nint)p + 160)) == 0)
		{
			DialogOnOK((CDialog*)p);
		}
	}

	/// <summary>
	/// Does nothing; no default close processing is invoked from here.
	/// </summary>
	internal unsafe static void ReadPcNameDialogOnClose([In][Out] CReadPCNameDialog* p)
	{
	}

	/// <summary>
	/// Must run before ReadPcNameDialogOnStart or ReadPcNameThreadProc, both of which dereference
	/// this pointer.
	/// </summary>
	internal unsafe static void ReadPcNameDialogSetKanri([In][Out] CReadPCNameDialog* p, [In][Out] CSerialNoKanri* pSerialNoKanri)
	{
		*(CSerialNoKanri**)((nint)p + 160) = pSerialNoKanri;
	}

	/// <summary>
	/// Worker routine whose pParam is the dialog object. It reduces ayv's result to 0 or 1, posts
	/// message 2025 with that value as wParam to the dialog's window and returns the same value.
	/// The IsWindow check skips posting when the window is already gone.
	/// </summary>
	internal unsafe static uint ReadPcNameThreadProc(void* pParam)
	{
		int num = (ayv(*(CSerialNoKanri**)((nint)pParam + 160), 0) == 0) ? 0 : 1;
		uint num2 = (uint)num;
		HWND__* hWnd = *(HWND__**)((nint)pParam + 32);
		if (IsWindow(hWnd) != 0)
		{
			PostMessageW(hWnd, 2025u, num2, 0);
		}
		return num2;
	}

	/// <summary>
	/// Receives the worker's result: wParam 0 ends the dialog with Cancel, any nonzero value with
	/// OK. lParam is not consulted, and 0 is the message result.
	/// </summary>
	internal unsafe static int ReadPcNameDialogOnReadFinished([In][Out] CReadPCNameDialog* p, uint wParam, int lParam)
	{
		if (wParam == 0)
		{
			DialogOnCancel((CDialog*)p);
		}
		else
		{
			DialogOnOK((CDialog*)p);
		}
		return 0;
	}

	/// <summary>
	/// CB_GETCOUNT (326) on the combo box handle; CB_GETCURSEL (327) in the next method returns -1
	/// when nothing is selected.
	/// </summary>
	internal unsafe static int ComboGetCount([In][Out] CComboBox* p)
	{
		return SendMessageW(*(HWND__**)((nint)p + 32), 326u, 0u, 0);
	}

	internal unsafe static int ComboGetCurSel([In][Out] CComboBox* p)
	{
		return SendMessageW(*(HWND__**)((nint)p + 32), 327u, 0u, 0);
	}

	/// <summary>
	/// LVM_GETITEMCOUNT (4100) on the list-view handle stored 32 bytes into the control.
	/// </summary>
	internal unsafe static int ListGetItemCount([In][Out] CListCtrl* p)
	{
		return SendMessageW(*(HWND__**)((nint)p + 32), 4100u, 0u, 0);
	}

	/// <summary>
	/// Mask 1 is LVIF_TEXT, so only the text is set; state, state mask, image and item data are all
	/// passed as 0.
	/// </summary>
	internal unsafe static int ListInsertItem([In][Out] CListCtrl* p, int nItem, char* lpszItem)
	{
		return ListInsertItem(p, 1u, nItem, lpszItem, 0u, 0u, 0, 0);
	}

	/// <summary>
	/// LVM_ENSUREVISIBLE (4115). bPartialOK is narrowed to 16 bits, so any nonzero value up to
	/// 65535 counts as true while 65536 becomes 0.
	/// </summary>
	internal unsafe static int ListEnsureVisible([In][Out] CListCtrl* p, int nItem, int bPartialOK)
	{
		return SendMessageW(*(HWND__**)((nint)p + 32), 4115u, (uint)nItem, (ushort)bPartialOK);
	}

	/// <summary>
	/// Message table for the extended list control comes from bbq.
	/// </summary>
	internal unsafe static AFX_MSGMAP* ListCtrlExGetMessageMap([In][Out] CListCtrlEx* p)
	{
		return bbq();
	}

	/// <summary>
	/// A click on empty space, hit test -1, moves focus to the list itself while a label edit is
	/// open, taking focus from the edit control; a click on an item repaints the list. The
	/// right-button handler below behaves the same way.
	/// </summary>
	internal unsafe static void ListCtrlExOnLButtonDown([In][Out] CListCtrlEx* p, uint nFlags, CPoint point)
	{
		if (ListHitTest((CListCtrl*)p, point, null) == -1)
		{
			if (ListCtrlExIsEditing(p) != 0)
			{
				WndSetFocus((CWnd*)p);
			}
		}
		else
		{
			WndRedraw((CWnd*)p);
		}
	}

	internal unsafe static void ListCtrlExOnRButtonDown([In][Out] CListCtrlEx* p, uint nFlags, CPoint point)
	{
		if (ListHitTest((CListCtrl*)p, point, null) == -1)
		{
			if (ListCtrlExIsEditing(p) != 0)
			{
				WndSetFocus((CWnd*)p);
			}
		}
		else
		{
			WndRedraw((CWnd*)p);
		}
	}

	/// <summary>
	/// Editing is reported only when the list has style bit 512 (LVS_EDITLABELS),
	/// LVM_GETEDITCONTROL (4120) yields an edit window that maps to a non-null object, and that
	/// window is visible; otherwise the result is 0.
	/// </summary>
	internal unsafe static int ListCtrlExIsEditing([In][Out] CListCtrlEx* p)
	{
		int result = 0;
		if ((WndGetStyle((CWnd*)p) & 512u) != 0u)
		{
			CEdit* ptr = (CEdit*)WndFromHandle((HWND__*)SendMessageW(*(HWND__**)((nint)p + 32), 4120u, 0u, 0));
			if (ptr != null && IsWindowVisible(*(HWND__**)((nint)ptr + 32)) != 0)
			{
				result = 1;
			}
		}
		return result;
	}

	/// <summary>
	/// When labels are editable and the key code at offset 12 of the notification is 113 (VK_F2),
	/// LVM_GETNEXTITEM (4108) from -1 with flag 1 (LVNI_FOCUSED) finds the focused item and
	/// LVM_EDITLABELW (4214) starts editing its label. pResult is set to 0 on every path.
	/// </summary>
	internal unsafe static void ListCtrlExOnKeyNotify([In][Out] CListCtrlEx* p, tagNMHDR* pNMHDR, int* pResult)
	{
		if ((WndGetStyle((CWnd*)p) & 512u) != 0u && *(ushort*)((nint)pNMHDR + 12) == 113)
		{
			int num = SendMessageW(*(HWND__**)((nint)p + 32), 4108u, uint.MaxValue, 1);
			if (num >= 0)
			{
				WndFromHandle((HWND__*)SendMessageW(*(HWND__**)((nint)p + 32), 4214u, (uint)num, 0));
			}
		}
		*pResult = 0;
	}

	/// <summary>
	/// Binds ID 2115 to the list control at offset 160 and ID 2104 to the control at 276; the
	/// list's window handle then sits at 192 (160 + 32), which the item handlers read.
	/// </summary>
	internal unsafe static void SerialDlg1DoDataExchange([In][Out] CSerialKanriDlg_1* p, [In][Out] CDataExchange* pDX)
	{
		DDX_Control(pDX, 2115, (CWnd*)((nint)p + 160));
		DDX_Control(pDX, 2104, (CWnd*)((nint)p + 276));
	}

	/// <summary>
	/// Message table for this page comes from bca.
	/// </summary>
	internal unsafe static AFX_MSGMAP* SerialDlg1GetMessageMap([In][Out] CSerialKanriDlg_1* p)
	{
		return bca();
	}

	/// <summary>
	/// Finds the first selected item with LVM_GETNEXTITEM from -1 with LVNI_SELECTED (2) and, if
	/// there is one, records it as the manager's processed index; with no selection the index keeps
	/// its old value.
	/// </summary>
	internal unsafe static void SerialDlg1OnItemClick([In][Out] CSerialKanriDlg_1* p, tagNMHDR* pNMHDR, int* pResult)
	{
		int num = SendMessageW(*(HWND__**)((nint)p + 192), 4108u, uint.MaxValue, 2);
		if (num != -1)
		{
			KanriSetProcessedIndex(*(CSerialNoKanri**)((nint)p + 156), num);
		}
		*pResult = 0;
	}

	/// <summary>
	/// Same selection lookup as a single click, after which bce receives the chosen row. If the
	/// tooltip window at offset 424 (tooltip at 392 plus its 32-byte handle slot) exists, tool 1 on
	/// the control at 276 is removed and offset 536 set to -1, even when no row was selected.
	/// </summary>
	internal unsafe static void SerialDlg1OnItemDoubleClick([In][Out] CSerialKanriDlg_1* p, tagNMHDR* pNMHDR, int* pResult)
	{
		int num = SendMessageW(*(HWND__**)((nint)p + 192), 4108u, uint.MaxValue, 2);
		if (num != -1)
		{
			KanriSetProcessedIndex(*(CSerialNoKanri**)((nint)p + 156), num);
			bce(p, num);
		}
		if (IsWindow(*(HWND__**)((nint)p + 424)) != 0)
		{
			ToolTipDelTool((CToolTipCtrl*)((nint)p + 392), (CWnd*)((nint)p + 276), 1u);
			*(int*)((nint)p + 536) = -1;
		}
		*pResult = 0;
	}

	/// <summary>
	/// Copies the integers at offsets 4, 8 and 12 and the two strings at 16 and 20 from t into p;
	/// the first four bytes of p are left as they were. Returns p so assignments can be chained.
	/// </summary>
	internal unsafe static CSerialNo* SerialNoAssign([In][Out] CSerialNo* p, [In][Out] CSerialNo* t)
	{
		*(int*)((nint)p + 4) = *(int*)((nint)t + 4);
		*(int*)((nint)p + 8) = *(int*)((nint)t + 8);
		*(int*)((nint)p + 12) = *(int*)((nint)t + 12);
		StringAssign((ATL.ae*)((nint)p + 16), (ATL.ae*)((nint)t + 16));
		StringAssign((ATL.ae*)((nint)p + 20), (ATL.ae*)((nint)t + 20));
		return p;
	}

	/// <summary>
	/// Finds the parent of this page window, maps it to its MFC object and sends WM_COMMAND (273)
	/// with command ID 1009 and notification code 0 to that object's handle; the Back handler below
	/// sends 1007 the same way. The call returns only after the parent has handled the command.
	/// </summary>
	internal unsafe static void SerialDlg1OnNext([In][Out] CSerialKanriDlg_1* p)
	{
		SendMessageW(*(HWND__**)((nint)WndFromHandle(GetParent(*(HWND__**)((nint)p + 32))) + 32), 273u, 1009u, 0);
	}

	internal unsafe static void SerialDlg1OnBack([In][Out] CSerialKanriDlg_1* p)
	{
		SendMessageW(*(HWND__**)((nint)WndFromHandle(GetParent(*(HWND__**)((nint)p + 32))) + 32), 273u, 1007u, 0);
	}

	/// <summary>
	/// Subtracting 512 and comparing unsigned keeps only messages 512, 513 and 514 (WM_MOUSEMOVE,
	/// WM_LBUTTONDOWN, WM_LBUTTONUP); 511 wraps to 4294967295 and is skipped. Those are relayed
	/// with TTM_RELAYEVENT (1031) to the tooltip at 424, and normal dialog pre-translation then
	/// decides the return value.
	/// </summary>
	internal unsafe static int SerialDlg1PreTranslateMessage([In][Out] CSerialKanriDlg_1* p, [In][Out] tagMSG* pMsg)
	{
		if ((uint)(*(int*)((nint)pMsg + 4) - 512) <= 2u)
		{
			SendMessageW(*(HWND__**)((nint)p + 424), 1031u, 0u, (int)pMsg);
		}
		return DialogPreTranslateMessage((CDialog*)p, pMsg);
	}

	/// <summary>
	/// Binds ID 2116 to offset 276 and ID 2115 to offset 160; the handlers on this page read the
	/// list handle at 308, the control at 276 plus 32.
	/// </summary>
	internal unsafe static void SerialDlg2PcDoDataExchange([In][Out] CSerialKanriDlg_2PC* p, [In][Out] CDataExchange* pDX)
	{
		DDX_Control(pDX, 2116, (CWnd*)((nint)p + 276));
		DDX_Control(pDX, 2115, (CWnd*)((nint)p + 160));
	}

	internal unsafe static AFX_MSGMAP* SerialDlg2PcGetMessageMap([In][Out] CSerialKanriDlg_2PC* p)
	{
		return bcv();
	}

	/// <summary>
	/// Starts in-place label editing of the first selected row, if any, with LVM_EDITLABELW;
	/// pResult is not written.
	/// </summary>
	internal unsafe static void SerialDlg2PcEditSelected([In][Out] CSerialKanriDlg_2PC* p, tagNMHDR* pNMHDR, int* pResult)
	{
		int num = SendMessageW(*(HWND__**)((nint)p + 308), 4108u, uint.MaxValue, 2);
		if (num >= 0)
		{
			WndFromHandle((HWND__*)SendMessageW(*(HWND__**)((nint)p + 308), 4214u, (uint)num, 0));
		}
	}

	/// <summary>
	/// Next sends command 1010 and Back sends 1008 to the parent, the same pair the product page
	/// uses.
	/// </summary>
	internal unsafe static void SerialDlg2PcOnNext([In][Out] CSerialKanriDlg_2PC* p)
	{
		SendMessageW(*(HWND__**)((nint)WndFromHandle(GetParent(*(HWND__**)((nint)p + 32))) + 32), 273u, 1010u, 0);
	}

	internal unsafe static void SerialDlg2PcOnBack([In][Out] CSerialKanriDlg_2PC* p)
	{
		SendMessageW(*(HWND__**)((nint)WndFromHandle(GetParent(*(HWND__**)((nint)p + 32))) + 32), 273u, 1008u, 0);
	}

	/// <summary>
	/// Same bindings as the PC page, listed in the other order.
	/// </summary>
	internal unsafe static void SerialDlg2ProductDoDataExchange([In][Out] CSerialKanriDlg_2SYOUHIN* p, [In][Out] CDataExchange* pDX)
	{
		DDX_Control(pDX, 2115, (CWnd*)((nint)p + 160));
		DDX_Control(pDX, 2116, (CWnd*)((nint)p + 276));
	}

	internal unsafe static AFX_MSGMAP* SerialDlg2ProductGetMessageMap([In][Out] CSerialKanriDlg_2SYOUHIN* p)
	{
		return bdn();
	}

	/// <summary>
	/// Identical to SerialDlg2PcEditSelected: edits the first selected row of the list whose handle
	/// is at 308.
	/// </summary>
	internal unsafe static void SerialDlg2ProductEditSelected([In][Out] CSerialKanriDlg_2SYOUHIN* p, tagNMHDR* pNMHDR, int* pResult)
	{
		int num = SendMessageW(*(HWND__**)((nint)p + 308), 4108u, uint.MaxValue, 2);
		if (num >= 0)
		{
			WndFromHandle((HWND__*)SendMessageW(*(HWND__**)((nint)p + 308), 4214u, (uint)num, 0));
		}
	}

	/// <summary>
	/// Acts only when an item becomes selected: uNewState at offset 20 has LVIS_SELECTED (2) and
	/// uOldState at 24 lacks it. The index then comes from a fresh selected-item query on the
	/// handle at 192, is stored as the processed index and is passed to bdp.
	/// </summary>
	internal unsafe static void SerialDlg2ProductOnItemChanged([In][Out] CSerialKanriDlg_2SYOUHIN* p, tagNMHDR* pNMHDR, int* pResult)
	{
		if ((*(int*)((nint)pNMHDR + 20) & 2) != 0 && (*(int*)((nint)pNMHDR + 24) & 2) == 0)
		{
			int num = SendMessageW(*(HWND__**)((nint)p + 192), 4108u, uint.MaxValue, 2);
			KanriSetProcessedIndex(*(CSerialNoKanri**)((nint)p + 156), num);
			bdp(p, num);
		}
	}

	/// <summary>
	/// Calls bdt once for each package index from 0 to count-1; a count of 0 or less calls it not
	/// at all.
	/// </summary>
	internal unsafe static void SerialDlg2ProductRefreshAll([In][Out] CSerialKanriDlg_2SYOUHIN* p)
	{
		int num = KanriGetPackageCount(*(CSerialNoKanri**)((nint)p + 156));
		int num2 = 0;
		if (0 < num)
		{
			while (true)
			{
				bdt(p, num2);
				num2++;
				if (num2 >= num)
				{
					break;
				}
			}
		}
	}

	internal unsafe static void SerialDlg2ProductOnNext([In][Out] CSerialKanriDlg_2SYOUHIN* p)
	{
		SendMessageW(*(HWND__**)((nint)WndFromHandle(GetParent(*(HWND__**)((nint)p + 32))) + 32), 273u, 1010u, 0);
	}

	internal unsafe static void SerialDlg2ProductOnBack([In][Out] CSerialKanriDlg_2SYOUHIN* p)
	{
		SendMessageW(*(HWND__**)((nint)WndFromHandle(GetParent(*(HWND__**)((nint)p + 32))) + 32), 273u, 1008u, 0);
	}

	/// <summary>
	/// Fourteen control IDs are bound to objects at 116-byte steps from offset 192 to 1700; the
	/// enable helpers below address four of them, at 656, 772, 888 and 1004.
	/// </summary>
	internal unsafe static void InputDlgDoDataExchange([In][Out] CSerialKanriDlg_INPUT* p, [In][Out] CDataExchange* pDX)
	{
		DDX_Control(pDX, 2127, (CWnd*)((nint)p + 192));
		DDX_Control(pDX, 2117, (CWnd*)((nint)p + 308));
		DDX_Control(pDX, 2118, (CWnd*)((nint)p + 424));
		DDX_Control(pDX, 2119, (CWnd*)((nint)p + 540));
		DDX_Control(pDX, 2120, (CWnd*)((nint)p + 656));
		DDX_Control(pDX, 2128, (CWnd*)((nint)p + 772));
		DDX_Control(pDX, 2129, (CWnd*)((nint)p + 888));
		DDX_Control(pDX, 2130, (CWnd*)((nint)p + 1004));
		DDX_Control(pDX, 2121, (CWnd*)((nint)p + 1120));
		DDX_Control(pDX, 2122, (CWnd*)((nint)p + 1236));
		DDX_Control(pDX, 2123, (CWnd*)((nint)p + 1352));
		DDX_Control(pDX, 2124, (CWnd*)((nint)p + 1468));
		DDX_Control(pDX, 2132, (CWnd*)((nint)p + 1584));
		DDX_Control(pDX, 2133, (CWnd*)((nint)p + 1700));
	}

	/// <summary>
	/// Message table for the input page comes from beg.
	/// </summary>
	internal unsafe static AFX_MSGMAP* InputDlgGetMessageMap([In][Out] CSerialKanriDlg_INPUT* p)
	{
		return beg();
	}

	/// <summary>
	/// Type 0 disables all four optional controls, type 1 enables all four, and type 2 enables only
	/// the last two at 888 and 1004; each variant then calls bet.
	/// </summary>
	internal unsafe static void InputDlgSelectType0([In][Out] CSerialKanriDlg_INPUT* p)
	{
		WndEnableWindow((CWnd*)((nint)p + 656), 0);
		WndEnableWindow((CWnd*)((nint)p + 772), 0);
		WndEnableWindow((CWnd*)((nint)p + 888), 0);
		WndEnableWindow((CWnd*)((nint)p + 1004), 0);
		bet(p);
	}

	internal unsafe static void InputDlgSelectType1([In][Out] CSerialKanriDlg_INPUT* p)
	{
		WndEnableWindow((CWnd*)((nint)p + 656), 1);
		WndEnableWindow((CWnd*)((nint)p + 772), 1);
		WndEnableWindow((CWnd*)((nint)p + 888), 1);
		WndEnableWindow((CWnd*)((nint)p + 1004), 1);
		bet(p);
	}

	internal unsafe static void InputDlgSelectType2([In][Out] CSerialKanriDlg_INPUT* p)
	{
		WndEnableWindow((CWnd*)((nint)p + 656), 0);
		WndEnableWindow((CWnd*)((nint)p + 772), 0);
		WndEnableWindow((CWnd*)((nint)p + 888), 1);
		WndEnableWindow((CWnd*)((nint)p + 1004), 1);
		bet(p);
	}

	/// <summary>
	/// A negative value at offset 184 passes the string from rb, any other value the string from
	/// rc, each copied to a managed string or null when the pointer is null. Help.ShowHelp gets no
	/// parent control, the help location from atw and topic-ID navigation.
	/// </summary>
	internal unsafe static void InputDlgOnHelp([In][Out] CSerialKanriDlg_INPUT* p)
	{
		if (*(int*)((nint)p + 184) < 0)
		{
			string helpKeyword = (rb == null) ? null : new string(rb);
			Help.ShowHelp(null, atw(), HelpNavigator.TopicId, helpKeyword);
		}
		else
		{
			string hlpFilePath = (rc == null) ? null : new string(rc);
			Help.ShowHelp(null, atw(), HelpNavigator.TopicId, hlpFilePath);
		}
	}

	/// <summary>
	/// Same enable patterns as InputDlgSelectType0 to 2, keyed by Type; any other value leaves all
	/// four controls as they are, yet bet still runs.
	/// </summary>
	internal unsafe static void InputDlgSetType([In][Out] CSerialKanriDlg_INPUT* p, int Type)
	{
		switch (Type)
		{
		case 0:
			WndEnableWindow((CWnd*)((nint)p + 656), 0);
			WndEnableWindow((CWnd*)((nint)p + 772), 0);
			WndEnableWindow((CWnd*)((nint)p + 888), 0);
			WndEnableWindow((CWnd*)((nint)p + 1004), 0);
			break;
		case 1:
			WndEnableWindow((CWnd*)((nint)p + 656), 1);
			WndEnableWindow((CWnd*)((nint)p + 772), 1);
			WndEnableWindow((CWnd*)((nint)p + 888), 1);
			WndEnableWindow((CWnd*)((nint)p + 1004), 1);
			break;
		case 2:
			WndEnableWindow((CWnd*)((nint)p + 656), 0);
			WndEnableWindow((CWnd*)((nint)p + 772), 0);
			WndEnableWindow((CWnd*)((nint)p + 888), 1);
			WndEnableWindow((CWnd*)((nint)p + 1004), 1);
			break;
		}
		bet(p);
	}

	/// <summary>
	/// Same mouse-message relay as the first page, to the tooltip whose handle is at offset 1848.
	/// </summary>
	internal unsafe static int InputDlgPreTranslateMessage([In][Out] CSerialKanriDlg_INPUT* p, [In][Out] tagMSG* pMsg)
	{
		if ((uint)(*(int*)((nint)pMsg + 4) - 512) <= 2u)
		{
			SendMessageW(*(HWND__**)((nint)p + 1848), 1031u, 0u, (int)pMsg);
		}
		return DialogPreTranslateMessage((CDialog*)p, pMsg);
	}

	/// <summary>
	/// Every change notification from the input controls is handed to bes.
	/// </summary>
	internal unsafe static void InputDlgOnChange([In][Out] CSerialKanriDlg_INPUT* p)
	{
		bes(p);
	}

	/// <summary>
	/// No controls are bound at this level.
	/// </summary>
	internal unsafe static void SerialKanriDlgDoDataExchange([In][Out] CSerialKanriDlg* p, [In][Out] CDataExchange* pDX)
	{
	}

	/// <summary>
	/// Message table for the outer dialog comes from bez.
	/// </summary>
	internal unsafe static AFX_MSGMAP* SerialKanriDlgGetMessageMap([In][Out] CSerialKanriDlg* p)
	{
		return bez();
	}

	/// <summary>
	/// Close and Cancel both end the dialog through OnOK, so the modal result is the same as
	/// pressing OK.
	/// </summary>
	internal unsafe static void SerialKanriDlgOnClose([In][Out] CSerialKanriDlg* p)
	{
		DialogOnOK((CDialog*)p);
	}

	/// <summary>
	/// The value at offset 1876 chooses the help string from ra, rd or re for values 1, 2 and 3;
	/// any other value shows no help.
	/// </summary>
	internal unsafe static void SerialKanriDlgOnHelp([In][Out] CSerialKanriDlg* p)
	{
		switch (*(int*)((nint)p + 1876))
		{
		case 1:
		{
			string hlpFilePath = (ra == null) ? null : new string(ra);
			Help.ShowHelp(null, atw(), HelpNavigator.TopicId, hlpFilePath);
			break;
		}
		case 2:
		{
			string helpKeyword = (rd == null) ? null : new string(rd);
			Help.ShowHelp(null, atw(), HelpNavigator.TopicId, helpKeyword);
			break;
		}
		case 3:
		{
			string helpKeyword = (re == null) ? null : new string(re);
			Help.ShowHelp(null, atw(), HelpNavigator.TopicId, helpKeyword);
			break;
		}
		}
	}

	internal unsafe static void SerialKanriDlgOnCancel([In][Out] CSerialKanriDlg* p)
	{
		DialogOnOK((CDialog*)p);
	}

	/// <summary>
	/// Reads nothing unless rootElement exists and _waccess with mode 0, an existence check, finds
	/// the INI file. Computers goes to bfv before Packages goes to bfx; either may be null when the
	/// root lacks it.
	/// </summary>
	internal unsafe static void CytetecNetIniReaderRead([In][Out] CCytetecNetIniReader* p, XElement rootElement, char* cytetecNetIniPath)
	{
		if (rootElement != null && _waccess(cytetecNetIniPath, 0) != -1)
		{
			bfv(p, rootElement.Element(XmlElementName.Computers), cytetecNetIniPath);
			bfx(p, rootElement.Element(XmlElementName.Packages), cytetecNetIniPath);
		}
	}

	/// <summary>
	/// Parses len characters as hexadecimal, walking from the last character back so the place
	/// value starts at 1 and grows by 16 per step. Characters up to '9' subtract 48 and all others
	/// subtract 87, mapping 'a' to 'f' onto 10 to 15. For "1f": 'f' gives 15 × 1, '1' gives 1 × 16,
	/// total 31. A len of 0 or less returns 0.
	/// </summary>
	internal unsafe static int xatoi(byte* str, int len)
	{
		int num = 0;
		// ptr starts at the last character, str + len - 1; checked makes an overflowing address
		// computation throw.
		byte* ptr = (byte*)checked(len + (nint)str - 1);
		num = 0;
		int num2 = 0;
		int num3 = default(int);
		byte b;
		if (0 < len)
		{
			while (true)
			{
				if (num2 == 0)
				{
					num3 = 1;
				}
				else
				{
					num3 *= 16;
				}
				b = *ptr;
				if (b <= 57u)
				{
					num += ((int)b - 48) * num3;
				}
				else
				{
					num += ((int)b - 87) * num3;
				}
				ptr = (byte*)unchecked((nint)ptr - 1);
				num2++;
				if (num2 >= len)
				{
					break;
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Flags 66 are GMEM_MOVEABLE | GMEM_ZEROINIT, so the block starts zeroed, and locking it
	/// yields a usable pointer. A failed lock triggers one further attempt; if that also fails the
	/// routine beeps and returns null. Each success increments amz, which GlobalFreePtrX
	/// decrements, so amz counts outstanding blocks.
	/// </summary>
	internal unsafe static byte* GlobalAllocPtrX(uint fuAllo, uint size, uint No)
	{
		byte* ptr = (byte*)GlobalLock(GlobalAlloc(66u, size));
		if (ptr == null)
		{
			ptr = (byte*)GlobalLock(GlobalAlloc(66u, size << 2));
			if (ptr == null)
			{
				MessageBeep(0u);
				return (byte*)0;
			}
		}
		amz = amz + 1;
		return ptr;
	}

	/// <summary>
	/// Null is ignored. The handle is recovered from the pointer with GlobalHandle, then unlocked
	/// and freed, so only pointers returned by GlobalAllocPtrX may be passed.
	/// </summary>
	internal unsafe static void GlobalFreePtrX(byte* p)
	{
		if (p != null)
		{
			amz = amz - 1;
			GlobalUnlock(GlobalHandle(p));
			GlobalFree(GlobalHandle(p));
		}
	}

	/// <summary>
	/// True when __native_dllmain_reason is unset (all bits set) or when __native_vcclrit_reason
	/// has been set; otherwise true only for reasons other than 0 and 1, DLL_PROCESS_DETACH and
	/// DLL_PROCESS_ATTACH. A recorded reason of 2, thread attach, gives true; 1 gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CheckDllMainReason()
	{
		int result;
		if (__native_dllmain_reason == uint.MaxValue)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		if ((byte)result == 0)
		{
			return true;
		}
		int result2;
		if (__native_vcclrit_reason == uint.MaxValue)
		{
			result2 = 0;
		}
		else
		{
			result2 = 1;
		}
		if ((byte)result2 != 0)
		{
			return true;
		}
		int result3;
		if (__native_dllmain_reason != 1 && __native_dllmain_reason != 0)
		{
			result3 = 1;
		}
		else
		{
			result3 = 0;
		}
		return (byte)result3 != 0;
	}

	/// <summary>
	/// Raised when cleanup after a failed load throws in turn; both the first and the second
	/// exception are carried.
	/// </summary>
	internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
	{
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowModuleLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	/// <summary>
	/// Adds the handler to the module uninitializer's list; InitializeUninitializer registers
	/// DomainUnload through it.
	/// </summary>
	internal static void RegisterModuleUninitializer(EventHandler handler)
	{
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	/// <summary>
	/// Builds the Guid field by field from the native layout: a four-byte Data1, two two-byte
	/// values at offsets 4 and 6, then eight single bytes from 8 to 15.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static Guid ToManagedGuid([In][Out] _GUID* guid)
	{
		Guid result = new Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
		return result;
	}

	/// <summary>
	/// Returns 0 in every case.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static int DefaultDomainCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	/// <summary>
	/// Initialization is needed when bgp() holds and apd is false, or when bgq() holds, apf is
	/// false and native start-up is still uninitialized.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	[SecuritySafeCritical]
	internal static bool NeedsInitialization()
	{
		int result;
		if ((bgp() && !apd) || (bgq() && !apf && __native_startup_state == __enative_startup_state.__uninitialized))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Reports ape as stored.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetNativeInitialized()
	{
		return ape;
	}

	/// <summary>
	/// Each Reset method returns one piece of module state to its starting value: 0, false or
	/// Progress.State.Neither.
	/// </summary>
	internal static void ResetDomainEntered()
	{
		domainEntered = 0;
	}

	internal static void ResetModuleUninitialized()
	{
		moduleUninitialized = 0;
	}

	internal static void ResetVtablesInitialized()
	{
		vtablesInitialized = false;
	}

	internal static void ResetPerProcessInitState()
	{
		perProcessInitState = Progress.State.Neither;
	}

	internal static void ResetVtablesInitState()
	{
		vtablesInitState = Progress.State.Neither;
	}

	internal static void ResetPerAppDomainInitState()
	{
		perAppDomainInitState = Progress.State.Neither;
	}

	internal static void ResetNativeInitState()
	{
		nativeInitState = Progress.State.Neither;
	}

	/// <summary>
	/// The message is stored before bgt runs, so if bgt throws, LanguageSupportInitialize reports
	/// this step's message instead of the generic one.
	/// </summary>
	[SecurityCritical]
	internal unsafe static void InitializeDefaultAppDomain([In][Out] LanguageSupport* p)
	{
		StringHandleAssign(unchecked((fe*)p), "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		bgt();
	}

	/// <summary>
	/// Same message-first order: the text is set, then DomainUnload is registered for unload
	/// events.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void InitializeUninitializer([In][Out] LanguageSupport* p)
	{
		StringHandleAssign(unchecked((fe*)p), "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(DomainUnload));
	}

	/// <summary>
	/// Runs the app-domain exit callbacks through _app_exit_callback.
	/// </summary>
	[SecurityCritical]
	internal static void RunAppDomainExit()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs _exit_callback and clears apd; when apj is set it also runs _cexit, marks native
	/// start-up uninitialized and clears apj. apf is cleared last and 0 is returned.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int DefaultDomainExit(void* cookie)
	{
		_exit_callback();
		apd = false;
		if (apj)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			apj = false;
		}
		apf = false;
		return 0;
	}

	/// <summary>
	/// Skips everything unless the domain was entered. Interlocked.Exchange lets only the first
	/// caller through, so exit callbacks run once. apg is decremented atomically, and only the
	/// caller that takes it to 0 runs bhk after the domain's exit callbacks.
	/// </summary>
	[SecurityCritical]
	[PrePrepareMethod]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal static void DomainUnload(object source, EventArgs arguments)
	{
		if (domainEntered == 0)
		{
			return;
		}
		if (Interlocked.Exchange(ref moduleUninitialized, 1) == 0)
		{
			bool flag = Interlocked.Decrement(ref apg) == 0;
			RunAppDomainExit();
			if (flag)
			{
				bhk();
			}
		}
	}

	/// <summary>
	/// Same decrement-and-exit sequence as DomainUnload, used after a failed load. An exception
	/// raised here is wrapped together with innerException by ThrowNestedModuleLoadException, so
	/// neither cause is lost.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	internal unsafe static void Cleanup([In][Out] LanguageSupport* p, System.Exception innerException)
	{
		try
		{
			bool flag = Interlocked.Decrement(ref apg) == 0;
			RunAppDomainExit();
			if (flag)
			{
				bhk();
			}
		}
		catch (System.Exception nestedException)
		{
			ThrowNestedModuleLoadException(innerException, nestedException);
		}
	}

	/// <summary>
	/// Only the message handle is set up here; LanguageSupportInitialize does the loading and
	/// LanguageSupportDestruct frees the handle.
	/// </summary>
	[SecurityCritical]
	internal unsafe static LanguageSupport* LanguageSupportConstruct([In][Out] LanguageSupport* p)
	{
		StringHandleConstruct(unchecked((fe*)p));
		return p;
	}

	[SecurityCritical]
	internal unsafe static void LanguageSupportDestruct([In][Out] LanguageSupport* p)
	{
		StringHandleDestruct(unchecked((fe*)p));
	}

	/// <summary>
	/// Sets the generic failure message, increments apg, then runs bhh. The increment sits in the
	/// finally of an empty try after PrepareConstrainedRegions, so a thread abort cannot land
	/// between it and setting flag; flag then tells the catch exactly whether Cleanup must undo it.
	/// Any failure is rethrown as ModuleLoadException carrying the message most recently stored in
	/// p.
	/// </summary>
	[DebuggerStepThrough]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	internal unsafe static void LanguageSupportInitialize([In][Out] LanguageSupport* p)
	{
		bool flag = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			StringHandleAssign(unchecked((fe*)p), "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				Interlocked.Increment(ref apg);
				flag = true;
			}
			// bhh runs only after the reference is counted, so a failure inside it is undone by
			// Cleanup.
			bhh(p);
		}
		catch (System.Exception innerException)
		{
			if (flag)
			{
				Cleanup(p, innerException);
			}
			ThrowModuleLoadException(StringHandleGet(unchecked((fe*)p)), innerException);
		}
	}

	/// <summary>
	/// Same GCHandle scheme as the XElement handle helpers, holding the current load-failure
	/// message as a string.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal unsafe static fe* StringHandleConstruct(fe* p)
	{
		IntPtr handle = GCHandle.ToIntPtr(GCHandle.Alloc(null));
		*(void**)p = handle.ToPointer();
		return p;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static void StringHandleDestruct(fe* p)
	{
		IntPtr value = new IntPtr(*(void**)p);
		GCHandle.FromIntPtr(value).Free();
		*(void**)p = null;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static fe* StringHandleAssign(fe* p, string t)
	{
		IntPtr value = new IntPtr(*(void**)p);
		GCHandle handle = GCHandle.FromIntPtr(value);
		handle.Target = t;
		return p;
	}

	[SecuritySafeCritical]
	internal unsafe static string StringHandleGet(fe* p)
	{
		IntPtr value = new IntPtr(*(void**)p);
		return (string)GCHandle.FromIntPtr(value).Target;
	}

	/// <summary>
	/// Returns the boxed GCHandle for lockHandle, or null when no handle is stored.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static ValueType GetLockHandle()
	{
		if (lockHandle != null)
		{
			IntPtr value = new IntPtr(lockHandle);
			return (ValueType)GCHandle.FromIntPtr(value);
		}
		return null;
	}

	/// <summary>
	/// lockHandle is cleared first, then bhx receives the new lock object.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void CreateLock(object value)
	{
		lockHandle = null;
		bhx(value);
	}

	/// <summary>
	/// The lock counts as present whenever bhy returns non-null.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool LockExists()
	{
		int result;
		if (bhy() == null)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Creates the lock on first use and resets the count to 0 before counting this reference, so
	/// the first call leaves lockRefCount at 1.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void AddLockReference()
	{
		if (!LockExists())
		{
			CreateLock(new object());
			lockRefCount = 0;
		}
		lockRefCount = lockRefCount + 1;
	}

	/// <summary>
	/// Dropping the last reference, the count reaching 0, runs bhz.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void RemoveLockReference()
	{
		lockRefCount = lockRefCount - 1;
		if (lockRefCount == 0)
		{
			bhz();
		}
	}

	/// <summary>
	/// EnterLock and ExitLock use Monitor on the object from bhy; TryEnterLock and TryExitLock
	/// check LockExists before calling them.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void EnterLock()
	{
		Monitor.Enter(bhy());
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ExitLock()
	{
		Monitor.Exit(bhy());
	}

	/// <summary>
	/// True only when the lock existed and was entered; with no lock nothing happens and false
	/// comes back, which makes _atexit_helper return -1.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		bool result = false;
		if (LockExists())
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
		if (LockExists())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	/// <summary>
	/// Adds a reference, creating the lock if needed, and reports whether a lock now exists; the
	/// _initatexit methods set up their tables only when this is true.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockReference();
		return LockExists();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLock()
	{
		RemoveLockReference();
	}

	/// <summary>
	/// Appends func to an exit table whose size, begin and end are passed by reference, under the
	/// module lock. Returns 0 when func was stored and -1 for a null func, a missing lock or an
	/// allocation failure.
	/// </summary>
	[SecurityCritical]
	internal unsafe static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		if (func == null)
		{
			return -1;
		}
		delegate*<void> added = null;
		if (TryEnterLock())
		{
			try
			{
				try
				{
					// Stored bounds are encoded, so they are decoded for the arithmetic here and
					// re-encoded after the update.
					delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
					delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
					int usedBytes = (int)((nint)end - (nint)begin);
					// usedBytes divided by four is the entry count, and the table is full once
					// that count reaches the size: with size 32 and 128 bytes used, 31 < 32
					// triggers growth.
					if (*__pexit_list_size - 1 < (uint)usedBytes >> 2)
					{
						try
						{
							// Grows by the current byte size capped at 2048 bytes, and the slot
							// count by the current size capped at 512, so 32 slots become 64 and
							// 1024 become 1536. end keeps its byte offset from the new start.
							uint currentBytes = *__pexit_list_size * 4;
							uint growBytes = (currentBytes < 2048u) ? currentBytes : 2048u;
							IntPtr block = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(currentBytes + growBytes)));
							end = (delegate*<void>*)((nint)block.ToPointer() + usedBytes);
							begin = (delegate*<void>*)block.ToPointer();
							uint currentSize = *__pexit_list_size;
							uint growSize = (512u < currentSize) ? 512u : currentSize;
							*__pexit_list_size = currentSize + growSize;
						}
						catch (OutOfMemoryException)
						{
							// If the larger request fails, a smaller extension of two entries (8
							// bytes) is tried. If that also throws, the outer catch leaves both
							// bounds unchanged and the call returns -1.
							IntPtr block = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(*__pexit_list_size * 4 + 8)));
							end = (delegate*<void>*)((nint)block.ToPointer() - (nint)begin + (nint)end);
							begin = (delegate*<void>*)block.ToPointer();
							*__pexit_list_size = *__pexit_list_size + 2;
						}
					}
					*end = func;
					// The new function goes into the first free slot and end moves past it; added
					// records success for the check made after the lock is released.
					end++;
					added = func;
					*__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
					*__ponexitend_e = (delegate*<void>*)EncodePointer(end);
				}
				catch (OutOfMemoryException)
				{
				}
			}
			finally
			{
				// Runs on every path, including when an exception other than OutOfMemoryException
				// escapes.
				TryExitLock();
			}
			if (added != null)
			{
				return 0;
			}
		}
		return -1;
	}

	/// <summary>
	/// Allocates 128 bytes, 32 four-byte slots, for the module exit table only when the lock is
	/// available; begin and end start equal, an empty table, and are stored encoded. Returns 1 on
	/// success and 0 when no lock exists.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_m()
	{
		bool flag = true;
		int result = 0;
		if (InitializeLock() == flag)
		{
			IntPtr ptr = Marshal.AllocHGlobal(128);
			apo = (delegate*<void>*)EncodePointer(ptr.ToPointer());
			app = apo;
			apn = 32u;
			result = 1;
		}
		return result;
	}

	/// <summary>
	/// Same set-up for the app-domain table, but 1 is returned whether or not the table was set up.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static int _initatexit_app_domain()
	{
		bool flag = true;
		if (InitializeLock() == flag)
		{
			IntPtr ptr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(ptr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	/// <summary>
	/// Handle of the module that defines ThisModule, used below to resolve method tokens.
	/// </summary>
	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The pointer value passed in is treated as a metadata method token, resolved in this module,
	/// and replaced by the method's native entry point; a token that names no method in this module
	/// makes ResolveMethodHandle throw.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
	{
		RuntimeMethodHandle val = GetThisModuleHandle().ResolveMethodHandle((int)(nint)(void*)methodToken);
		IntPtr functionPointer = val.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
