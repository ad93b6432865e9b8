/*
 * Holds the startup, shutdown and helper code that connects a managed charting plugin to native
 * COM and ATL code, working on raw native memory at fixed byte offsets. Module load goes through
 * Initialize, which keeps a stage message in a GCHandle owned by the language-support block,
 * counts the attach in lo and rolls back through Cleanup on failure; unload goes through
 * OnDomainUnload or UninitializeDefaultDomain. A reference-counted lock built from
 * AddLockReference, ReleaseLockReference and aow guards the per-module and per-domain exit lists
 * set up by the _initatexit methods. Most other methods work on native structures: ref-counted
 * _bstr_t data blocks (wide string at +0, cached narrow string at +4, count at +8), VARIANTs, tree
 * nodes and iterators, a 92-byte bar vector, ATL property-page fields, registry keys and growable
 * key/value maps. Many small accessors turn a 32-bit GCHandle value at a fixed offset back into a
 * managed object.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal partial class Module1
{
	/// <summary>
	/// Set to 1 by the first OnDomainUnload call that passes its check, through
	/// Interlocked.Exchange, so later unload events skip the teardown; ResetUnloadHandled puts it
	/// back to 0.
	/// </summary>
	[FixedAddressValueType()]
	internal static int unloadHandled;
	[FixedAddressValueType()]
	internal static b.Progress.State vtablesState;
	[FixedAddressValueType()]
	internal static bool nativeInitialized;
	[FixedAddressValueType()]
	internal static b.Progress.State nativeState;
	/// <summary>
	/// OnDomainUnload does nothing while this is 0; ResetModuleInitialized sets it back to 0.
	/// </summary>
	[FixedAddressValueType()]
	internal static int moduleInitialized;
	[FixedAddressValueType()]
	internal static b.Progress.State perProcessState;
	[FixedAddressValueType()]
	internal static b.Progress.State perAppDomainState;
	/// <summary>
	/// Entry capacity of the per-domain exit list; _initatexit_app_domain sets it to 32, matching
	/// the 128-byte block it allocates at 4 bytes per entry.
	/// </summary>
	[FixedAddressValueType()]
	internal static uint __exit_list_size_app_domain;
	/// <summary>
	/// Begin and end of the per-domain exit list, stored in _encode_pointer form; both point at the
	/// same spot right after _initatexit_app_domain, which means the list is empty.
	/// </summary>
	[FixedAddressValueType()]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;
	[FixedAddressValueType()]
	internal static unsafe delegate*<void>* __onexitend_app_domain;
	/// <summary>
	/// Raw GCHandle value for the lock object; GetLockHandle turns it back into a GCHandle, and
	/// AddLockReference clears it before creating a new lock.
	/// </summary>
	[FixedAddressValueType()]
	internal static unsafe void* lockHandle;
	/// <summary>
	/// Count of holders of the lock; AddLockReference raises it and ReleaseLockReference calls aox
	/// when it reaches 0.
	/// </summary>
	[FixedAddressValueType()]
	internal static int lockReferenceCount;
	[FixedAddressValueType()]
	internal static a.ak sharedInstanceA;
	[FixedAddressValueType()]
	internal static a.ak sharedInstanceB;
	[FixedAddressValueType()]
	internal static a.ak sharedInstanceC;

	/// <summary>
	/// The extern declarations below are native entry points that the methods in this class call
	/// directly with raw pointers, so each pointer argument must point at memory laid out the way
	/// the native side reads it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* _getFiberPtrId();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void _amsg_exit(int p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity()] public static extern void __security_init_cookie();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void Sleep(uint p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void ThrowModuleLoadException(string p0, Exception p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void ThrowModuleLoadException(string p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void NativeModuleHook();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void ThrowNestedModuleLoadException(Exception p0, Exception p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void RegisterModuleUninitializer(EventHandler p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void _cexit();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* _encode_pointer(void* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* _decode_pointer(void* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* _encoded_null();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void terminate();

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe std.q* CopyString(std.q* p0, std.q* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void DestroyString(std.q* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe sbyte* GetStringData(std.q* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* @new(uint p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void delete(void* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void FreeArray(void* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe std.exception* ConstructException(std.exception* p0, std.exception* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void DestroyException(std.exception* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern int _purecall();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int _vsnprintf_s(sbyte* p0, uint p1, uint p2, sbyte* p3, sbyte* p4);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int _vsnwprintf_s(char* p0, uint p1, uint p2, char* p3, sbyte* p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe char* GetErrorMessage(std.eu* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* LocalFree(void* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void DestroyError(std.eu* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe std.eu* ConstructError(std.eu* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int VariantChangeType(tagVARIANT* p0, tagVARIANT* p1, ushort p2, ushort p3);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe sbyte* ConvertBstrToString(char* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int GetThreadContext(void* p0, _CONTEXT* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* GetCurrentThread();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int QueryPerformanceFrequency(_LARGE_INTEGER* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int QueryPerformanceCounter(_LARGE_INTEGER* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe uint SysStringByteLen(char* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* OpenEventW(uint p0, int p1, char* p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe uint SysStringLen(char* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe char* SysAllocStringByteLen(sbyte* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int InterlockedIncrement(int* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe char* ConvertStringToBstr(sbyte* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int CloseHandle(void* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void DebugBreak();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe std.exception* ConstructException(std.exception* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe std.q* CopyString(std.q* p0, sbyte* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe std.exception* ConstructException(std.exception* p0, sbyte** p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe sbyte* GetExceptionWhat(std.exception* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void _invalid_parameter_noinfo();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern uint GetCurrentThreadId();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int TerminateProcess(void* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* GetCurrentProcess();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegQueryValueExW(HKEY__* p0, char* p1, uint* p2, uint* p3, byte* p4, uint* p5);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe HINSTANCE__* GetModuleHandleW(char* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe HINSTANCE__* LoadLibraryW(char* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int StringFromCLSID(_GUID* p0, char** p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegOpenKeyExW(HKEY__* p0, char* p1, uint p2, uint p3, HKEY__** p4);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegQueryValueExA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, byte* p4, uint* p5);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe HINSTANCE__* LoadLibraryA(sbyte* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegCloseKey(HKEY__* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void CoTaskMemFree(void* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe uint VirtualQuery(void* p0, _MEMORY_BASIC_INFORMATION* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void _wsplitpath(char* p0, char* p1, char* p2, char* p3, char* p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe _bstr_t* InitBstr(_bstr_t* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int InterlockedDecrement(int* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void SysFreeString(char* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void VariantInit(tagVARIANT* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe char* SysAllocString(char* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int VariantClear(tagVARIANT* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int MessageBoxW(HWND__* p0, char* p1, char* p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern uint GetLastError();

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern void SetLastError(uint p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity()] public static extern void _com_issue_error(int p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern int __CxxQueryExceptionSize();

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int __CxxDetectRethrow(void* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe uint SizeofResource(HINSTANCE__* p0, HRSRC__* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* CoTaskMemAlloc(uint p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int IsDialogMessageW(HWND__* p0, tagMSG* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int WinHelpW(HWND__* p0, char* p1, uint p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe char* SysAllocStringLen(char* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int MoveWindow(HWND__* p0, int p1, int p2, int p3, int p4, int p5);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int ShowWindow(HWND__* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int lstrlenW(char* p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void free(void* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* LockResource(void* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* LoadResource(HINSTANCE__* p0, HRSRC__* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe HRSRC__* FindResourceW(HINSTANCE__* p0, char* p1, char* p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int IsWindow(HWND__* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe HWND__* SetParent(HWND__* p0, HWND__* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int CoCreateInstance(_GUID* p0, IUnknown* p1, uint p2, _GUID* p3, void** p4);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* AllocateMemory(uint p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* _recalloc(void* p0, uint p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe HINSTANCE__* LoadLibraryExW(char* p0, void* p1, uint p2);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe char* wcsstr(char* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* CoTaskMemRealloc(void* p0, uint p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegDeleteValueW(HKEY__* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegCreateKeyExW(HKEY__* p0, char* p1, uint p2, char* p3, uint p4, uint p5, _SECURITY_ATTRIBUTES* p6, HKEY__** p7, uint* p8);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int VarUI4FromStr(char* p0, uint p1, uint p2, uint* p3);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void* malloc(uint p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegSetValueExW(HKEY__* p0, char* p1, uint p2, uint p3, byte* p4, uint p5);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int wcsncpy_s(char* p0, uint p1, char* p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int lstrcmpiW(char* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegEnumKeyExW(HKEY__* p0, uint p1, char* p2, uint* p3, uint* p4, char* p5, uint* p6, _FILETIME* p7);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegQueryInfoKeyW(HKEY__* p0, char* p1, uint* p2, uint* p3, uint* p4, uint* p5, uint* p6, uint* p7, uint* p8, uint* p9, uint* p10, _FILETIME* p11);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int RegDeleteKeyW(HKEY__* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe char* CharNextW(char* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe int FreeLibrary(HINSTANCE__* p0);

	[DllImport("", CallingConvention = CallingConvention.StdCall, SetLastError = true, EntryPoint = "")] [MethodImpl(MethodImplOptions.Unmanaged)] [SuppressUnmanagedCodeSecurity()] public static extern unsafe void RaiseException(uint p0, uint p1, uint p2, uint* p3);

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsUnloading()
	{
		// uint.MaxValue serves as "not set" for the native reason fields, so this line checks
		// whether the native entry point has recorded a reason yet.
		bool dllMainEntered = __native_dllmain_reason != uint.MaxValue;
		if (!dllMainEntered)
		{
			// With no recorded reason there is nothing to show the native side will tear the
			// module down, so unloading is left to this code.
			return true;
		}

		bool clrEntered = __native_vcclrit_reason != uint.MaxValue;
		if (clrEntered)
		{
			return true;
		}

		// With only the DllMain reason recorded, unloading is needed unless that reason is 0 or 1;
		// for example, a reason of 3 returns true and a reason of 1 returns false.
		return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
	}

	/// <summary>
	/// Boxes int.MaxValue and hands it to GC.KeepAlive; the cookie argument is not used and the
	/// result is always 0.
	/// </summary>
	internal static unsafe int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive((object)int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		// && binds tighter than ||, so this is true either when anq() holds and ll is false, or
		// when anr() holds, ln is false and the native startup state still has its default value.
		return anq() && !ll || anr() && !ln && __native_startup_state == default(__enative_startup_state);
	}

	internal static void ResetModuleInitialized()
	{
		moduleInitialized = 0;
	}

	internal static void ResetUnloadHandled()
	{
		unloadHandled = 0;
	}

	internal static void ResetNativeInitialized()
	{
		nativeInitialized = false;
	}

	internal static void ResetPerProcessState()
	{
		perProcessState = default(b.Progress.State);
	}

	internal static void ResetNativeState()
	{
		nativeState = default(b.Progress.State);
	}

	internal static void ResetPerAppDomainState()
	{
		perAppDomainState = default(b.Progress.State);
	}

	internal static void ResetVtablesState()
	{
		vtablesState = default(b.Progress.State);
	}

	/// <summary>
	/// The stage message is set before ant() runs, so if ant() fails, Initialize's catch reads this
	/// text through GetMessageText and reports this stage.
	/// </summary>
	internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* languageSupport)
	{
		SetTarget((f*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		ant();
	}

	/// <summary>
	/// Stores the stage message first, then registers OnDomainUnload so the domain-unload teardown
	/// runs for this module.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void InitializeUninitializer(b.LanguageSupport* languageSupport)
	{
		SetTarget((f*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterModuleUninitializer(new EventHandler(OnDomainUnload));
	}

	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	/// <summary>
	/// Runs the exit callback and clears ll; only when ls is set does it also call _cexit, put the
	/// native startup state back to its default and clear ls, and after that ln is cleared. Always
	/// returns 0.
	/// </summary>
	internal static unsafe int UninitializeDefaultDomain(void* cookie)
	{
		_exit_callback();
		ll = false;
		if (ls)
		{
			_cexit();
			__native_startup_state = default(__enative_startup_state);
			ls = false;
		}

		ln = false;
		return 0;
	}

	/// <summary>
	/// Interlocked.Exchange returns the old value, so among concurrent unload events only the first
	/// one that sees unloadHandled at 0 runs the teardown.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnDomainUnload(object source, EventArgs arguments)
	{
		if (moduleInitialized != 0 && Interlocked.Exchange(ref unloadHandled, 1) == 0)
		{
			// Decrements the attach count that Initialize raised; when the result is 0 this is the
			// last domain, and aok runs after the exit callback.
			bool lastDomain = Interlocked.Decrement(ref lo) == 0;
			_app_exit_callback();
			if (lastDomain)
			{
				aok();
			}
		}
	}

	/// <summary>
	/// Undoes Initialize's attach: decrements lo, runs the app exit callback and calls aok when the
	/// count reaches 0. A failure during this rollback is reported as a nested module-load
	/// exception together with the original one.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void Cleanup(b.LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			bool lastDomain = Interlocked.Decrement(ref lo) == 0;
			RunAppExitCallback();
			if (lastDomain)
			{
				aok();
			}
		}
		catch (Exception exception)
		{
			ThrowNestedModuleLoadException(innerException, exception);
		}
		catch
		{
			// The bare catch handles thrown objects that are not Exception, so it passes null as
			// the second exception.
			ThrowNestedModuleLoadException(innerException, null);
		}
	}

	/// <summary>
	/// Sets the generic stage message, records the attach in lo, then runs aoh. Any failure rolls
	/// back with Cleanup, but only if the attach was counted, and is then rethrown with the latest
	/// stage message from the language-support handle.
	/// </summary>
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void Initialize(b.LanguageSupport* languageSupport)
	{
		bool attached = false;
		// Marks a constrained execution region so the increment in the empty try/finally below
		// cannot be cut off halfway, which keeps attached and lo in step.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetTarget((f*)languageSupport, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// Placed in a finally block so a thread abort cannot land between raising lo and
				// setting attached; if it could, Cleanup might skip the decrement or run it
				// without a matching increment.
				Interlocked.Increment(ref lo);
				attached = true;
			}

			aoh(languageSupport);
		}
		catch (Exception exception)
		{
			// Only an attach that was counted is undone; calling Cleanup before the increment
			// would push lo one below its real value.
			if (attached)
			{
				Cleanup(languageSupport, exception);
			}

			// GetMessageText returns whichever stage message was set last, so the error shows how
			// far loading got, for example the app-domain or unload-registration text.
			ThrowModuleLoadException(GetMessageText((f*)languageSupport), exception);
		}
		catch
		{
			if (attached)
			{
				Cleanup(languageSupport, null);
			}

			ThrowModuleLoadException(GetMessageText((f*)languageSupport), (Exception)null);
		}
	}

	/// <summary>
	/// Allocates the GCHandle that the stage messages are stored in; this must run before SetTarget
	/// or GetMessageText reads the holder.
	/// </summary>
	internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* languageSupport)
	{
		AllocateHandle((f*)languageSupport);
		return languageSupport;
	}

	internal static unsafe void DestructLanguageSupport(b.LanguageSupport* languageSupport)
	{
		FreeHandle((f*)languageSupport);
	}

	/// <summary>
	/// Allocates a normal GCHandle with no target and stores its value as a 32-bit integer in the
	/// holder's first 4 bytes; SetTarget, GetMessageText and FreeHandle read it back from the same
	/// slot.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe f* AllocateHandle(f* holder)
	{
		IntPtr handle = (IntPtr)GCHandle.Alloc((object)null);
		*(int*)holder = handle.ToInt32();
		return holder;
	}

	/// <summary>
	/// Frees the handle and writes 0 into the holder so it no longer holds a handle value.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(f* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Free();
		*(int*)holder = 0;
	}

	/// <summary>
	/// Changes the target of the existing handle and does not allocate a new one, so the holder
	/// must already have been set up by AllocateHandle.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe f* SetTarget(f* holder, string t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Target = t;
		return holder;
	}

	internal static unsafe string GetMessageText(f* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (string)handle.Target;
	}

	/// <summary>
	/// Returns the lock's GCHandle boxed as a ValueType, or null when lockHandle has not been set.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe ValueType GetLockHandle()
	{
		if (lockHandle != null)
		{
			return (ValueType)GCHandle.FromIntPtr(new IntPtr(lockHandle));
		}

		return null;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockInitialized()
	{
		return aow() != null;
	}

	/// <summary>
	/// On first use, or after the lock has been released, creates a new lock object, registers it
	/// through aov and sets the count to 0; the increment that follows makes the first holder's
	/// count 1.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void AddLockReference()
	{
		if (!IsLockInitialized())
		{
			object lockObject = new object();
			lockHandle = null;
			aov(lockObject);
			lockReferenceCount = 0;
		}

		lockReferenceCount = lockReferenceCount + 1;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool EnterLock()
	{
		bool entered = false;
		if (IsLockInitialized())
		{
			Monitor.Enter(aow());
			entered = true;
		}

		return entered;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ExitLock()
	{
		bool exited = false;
		if (IsLockInitialized())
		{
			Monitor.Exit(aow());
			exited = true;
		}

		return exited;
	}

	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		AddLockReference();
		return IsLockInitialized();
	}

	/// <summary>
	/// Pairs with AddLockReference: when the last reference is released the count reaches 0 and aox
	/// runs.
	/// </summary>
	[DebuggerStepThrough]
	internal static void ReleaseLockReference()
	{
		lockReferenceCount = lockReferenceCount - 1;
		if (lockReferenceCount == 0)
		{
			aox();
		}
	}

	/// <summary>
	/// Sets up the module exit list as a 128-byte native block, which holds 32 entries of 4 bytes;
	/// begin and end point at the same spot, so the list starts empty. Returns 1 on success and 0
	/// if no lock could be set up.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		bool expected = true;
		int result = 0;
		if (InitializeLock() == expected)
		{
			IntPtr memory = Marshal.AllocHGlobal(128);
			// The block address is stored in _encode_pointer form, so readers of lx must pass it
			// through _decode_pointer before using it.
			lx = (delegate*<void>*)_encode_pointer(memory.ToPointer());
			ly = lx;
			lw = 32u;
			result = 1;
		}

		return result;
	}

	/// <summary>
	/// Same setup as _initatexit_m but for the per-domain fields; unlike that method it returns 1
	/// even when the lock could not be set up and the list was left alone.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		bool expected = true;
		if (InitializeLock() == expected)
		{
			IntPtr memory = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(memory.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}

		return 1;
	}

	/// <summary>
	/// The message text is kept in a string object 12 bytes into the error object; GetStringData
	/// returns its character data.
	/// </summary>
	internal static unsafe sbyte* GetLogicErrorMessage(std.logic_error* error)
	{
		return GetStringData((std.q*)((byte*)error + 12));
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(b.ThisModule).Module.ModuleHandle;
	}

	/// <summary>
	/// The incoming function-pointer value is used as a metadata token: it is resolved in this
	/// module and the method's real entry point is returned.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveMethodToken(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	/// <summary>
	/// The proxy keeps its GCHandle value at byte offset 52; the handle's target is returned as a
	/// SymbolObject.
	/// </summary>
	internal static unsafe ChartingPlugin.SymbolObject GetSymbolObject(details.CSymbolObjectProxy* proxy)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)proxy + 52));
		return (ChartingPlugin.SymbolObject)handle.Target;
	}

	/// <summary>
	/// Copies two shared _bstr_t values, the assembly name at offset 44 and the class name at 48,
	/// by sharing their data blocks instead of copying the strings.
	/// </summary>
	internal static unsafe void SetAssemblyAndClassName(CChartingPluginInteropImpl* impl, _bstr_t* _asm_name, _bstr_t* _class_name)
	{
		_bstr_t* assemblyName = (_bstr_t*)((byte*)impl + 44);
		// Skips self-assignment; otherwise the old block would be released before its own count
		// was raised, and could be freed while still in use.
		if (assemblyName != _asm_name)
		{
			_bstr_t.Data_t* previous = *(_bstr_t.Data_t**)assemblyName;
			if (previous != null)
			{
				// Drops this field's reference to the old block, which frees it when no other
				// _bstr_t still shares it.
				ReleaseBstrData(previous);
				*(int*)assemblyName = 0;
			}

			_bstr_t.Data_t* data = *(_bstr_t.Data_t**)_asm_name;
			*(_bstr_t.Data_t**)assemblyName = data;
			if (data != null)
			{
				// The data block keeps its reference count at offset 8; raising it records that
				// this field now shares the block.
				InterlockedIncrement((int*)((byte*)data + 8));
			}
		}

		_bstr_t* className = (_bstr_t*)((byte*)impl + 48);
		if (className != _class_name)
		{
			_bstr_t.Data_t* previous = *(_bstr_t.Data_t**)className;
			if (previous != null)
			{
				ReleaseBstrData(previous);
				*(int*)className = 0;
			}

			_bstr_t.Data_t* data = *(_bstr_t.Data_t**)_class_name;
			*(_bstr_t.Data_t**)className = data;
			if (data != null)
			{
				InterlockedIncrement((int*)((byte*)data + 8));
			}
		}
	}

	/// <summary>
	/// Fills a 92-byte bar record: a 64-bit timestamp, four doubles, five 64-bit integers and three
	/// 32-bit integers, whose size matches the 92-byte stride used by ReserveBars.
	/// </summary>
	internal static unsafe ITS_DataSeriesBuffer.SBar* InitializeBar(ITS_DataSeriesBuffer.SBar* bar)
	{
		double time = 0d;
		*(long*)bar = ((long)(time * 8.64e+09 + 0.5) + 5992643520000000L) * 100L;
		*(double*)((byte*)bar + 8) = 0d;
		*(double*)((byte*)bar + 16) = 0d;
		*(double*)((byte*)bar + 24) = 0d;
		*(double*)((byte*)bar + 32) = 0d;
		*(long*)((byte*)bar + 40) = 0L;
		*(long*)((byte*)bar + 48) = 0L;
		*(long*)((byte*)bar + 56) = 0L;
		*(long*)((byte*)bar + 64) = 0L;
		*(long*)((byte*)bar + 72) = 0L;
		*(int*)((byte*)bar + 80) = 256;
		*(int*)((byte*)bar + 84) = 0;
		*(int*)((byte*)bar + 88) = 0;
		return bar;
	}

	/// <summary>
	/// The default mouse handlers ignore their arguments; all return 0 except DefaultMouseEvent5,
	/// which returns 1.
	/// </summary>
	internal static unsafe int DefaultMouseEvent1(IMouseEvents* events, HWND__* hWnd, int X, int Y)
	{
		return 0;
	}

	internal static unsafe int DefaultMouseEvent2(IMouseEvents* events, HWND__* hWnd, int X, int Y)
	{
		return 0;
	}

	internal static unsafe int DefaultMouseEvent3(IMouseEvents* events, HWND__* hWnd, int X, int Y)
	{
		return 0;
	}

	internal static unsafe int DefaultMouseEvent4(IMouseEvents* events, HWND__* hWnd, int X, int Y)
	{
		return 0;
	}

	internal static unsafe int DefaultMouseEvent5(IMouseEvents* events, HWND__* hWnd, int X, int Y)
	{
		return 1;
	}

	internal static unsafe int DefaultMouseEvent6(IMouseEvents* events, HWND__* hWnd, int X, int Y)
	{
		return 0;
	}

	internal static unsafe int DefaultMouseEvent7(IMouseEvents* events, HWND__* hWnd, int X, int Y)
	{
		return 0;
	}

	internal static unsafe int DefaultMouseEventNoPoint(IMouseEvents* events, HWND__* hWnd)
	{
		return 0;
	}

	/// <summary>
	/// The drawing object keeps its GCHandle value at byte offset 36.
	/// </summary>
	internal static unsafe ChartingPlugin.IDrawObject GetDrawObject(details.CustomDrawingImpl* drawing)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)drawing + 36));
		return (ChartingPlugin.IDrawObject)handle.Target;
	}

	/// <summary>
	/// Divides seconds by 86400, the number of seconds in a day; for example 43200 seconds gives
	/// 0.5.
	/// </summary>
	internal static double time_in_sec2OADate(double _time)
	{
		return _time / 86400d;
	}

	/// <summary>
	/// Reads four consecutive ints as left, top, right and bottom; for {10, 20, 110, 70} the result
	/// has X 10, Y 20, width 100 and height 50.
	/// </summary>
	internal static unsafe RectangleF ToRectangleF(tagRECT* rc)
	{
		return RectangleF.FromLTRB((float)(*(int*)rc), (float)(*(int*)((byte*)rc + 4)), (float)(*(int*)((byte*)rc + 8)), (float)(*(int*)((byte*)rc + 12)));
	}

	/// <summary>
	/// Returns the interface pointer stored in the smart pointer's first slot; a null pointer is
	/// reported through _com_issue_error with a fixed failure code.
	/// </summary>
	internal static unsafe IUnknown* GetInterfaceOrThrow(es* pointer)
	{
		IUnknown* rawInterface = *(IUnknown**)pointer;
		if (rawInterface == null)
		{
			_com_issue_error(-2147467261);
		}

		return rawInterface;
	}

	/// <summary>
	/// The SetTarget and Get overloads below share one pattern: the holder's first 4 bytes hold a
	/// GCHandle value, and the object is swapped in or read back through Target with a cast to the
	/// expected type.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe fb* SetTarget(fb* holder, ChartingPlugin.SymbolObject t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Target = t;
		return holder;
	}

	internal static unsafe ChartingPlugin.SymbolObject GetScheduleSymbol(fb* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (ChartingPlugin.SymbolObject)handle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe fd* SetTarget(fd* holder, ChartingPlugin.IChartingPlugin t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Target = t;
		return holder;
	}

	internal static unsafe ChartingPlugin.IChartingPlugin GetPlugin(fd* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (ChartingPlugin.IChartingPlugin)handle.Target;
	}

	/// <summary>
	/// Reads the same handle as GetPlugin and returns the same result.
	/// </summary>
	internal static unsafe ChartingPlugin.IChartingPlugin GetPluginInstance(fd* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (ChartingPlugin.IChartingPlugin)handle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe fe* SetTarget(fe* holder, details.ChartPluginHost t)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Target = t;
		return holder;
	}

	internal static unsafe details.ChartPluginHost GetHost(fe* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (details.ChartPluginHost)handle.Target;
	}

	internal static unsafe details.ChartPluginHost GetHostInstance(fe* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (details.ChartPluginHost)handle.Target;
	}

	/// <summary>
	/// Frees the handle and writes 0 into the holder so it no longer holds a handle value.
	/// </summary>
	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(fl* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Free();
		*(int*)holder = 0;
	}

	internal static unsafe details.CChartCustomDraw GetCustomDraw(fl* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (details.CChartCustomDraw)handle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(fn* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Free();
		*(int*)holder = 0;
	}

	internal static unsafe details.DrawDataEnviroment GetDrawEnvironment(fn* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (details.DrawDataEnviroment)handle.Target;
	}

	internal static unsafe ITS_MCDataStorage.IAttributePriceSeries* GetInterfaceOrThrow(ew* pointer)
	{
		ITS_MCDataStorage.IAttributePriceSeries* rawInterface = *(ITS_MCDataStorage.IAttributePriceSeries**)pointer;
		if (rawInterface == null)
		{
			_com_issue_error(-2147467261);
		}

		return rawInterface;
	}

	/// <summary>
	/// Deletes the object pointed to by the holder's first slot; the slot is not cleared
	/// afterwards.
	/// </summary>
	internal static unsafe void DeleteHeldObject(std.fx* holder)
	{
		delete(*(void**)holder);
	}

	/// <summary>
	/// Tree nodes keep left at +0, parent at +4, right at +8, the value at +12, the color byte at
	/// +20 and the is-nil byte at +21; the node accessors here return pointers to those slots.
	/// </summary>
	internal static unsafe void** GetNodeValue(std.fz._Node* _Pnode)
	{
		return (void**)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// Builds an iterator on the tree's head node, stored at offset 24: the node goes in the
	/// iterator's second slot and the container pointer, read from the tree's first slot, goes in
	/// the first.
	/// </summary>
	internal static unsafe std.eg.iterator* GetEndIterator(std.eg* tree, std.eg.iterator* iterator)
	{
		*(void**)((byte*)iterator + 4) = *(void**)((byte*)tree + 24);
		*(void**)iterator = *(void**)tree;
		return iterator;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsLess(std.er* comparer, void** _Left, void** _Right)
	{
		return (uint)(*(int*)_Left) < (uint)(*(int*)_Right);
	}

	/// <summary>
	/// Frees the bar buffer at offset 12 and clears the first, last and end pointers at 12, 16 and
	/// 20, leaving an empty vector.
	/// </summary>
	internal static unsafe void ClearBars(std.fk* vector)
	{
		void* first = *(void**)((byte*)vector + 12);
		if (first != null)
		{
			delete(first);
		}

		*(int*)((byte*)vector + 12) = 0;
		*(int*)((byte*)vector + 16) = 0;
		*(int*)((byte*)vector + 20) = 0;
	}

	/// <summary>
	/// Takes a pointer and does nothing with it.
	/// </summary>
	internal static unsafe void DestroyNothing(boost.fg*** pointer)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorEquals(std.eg.const_iterator* iterator, std.eg.const_iterator* _Right)
	{
		void* container = *(void**)iterator;
		if (container == null || container != *(void**)_Right)
		{
			_invalid_parameter_noinfo();
		}

		return *(int*)((byte*)iterator + 4) == *(int*)((byte*)_Right + 4);
	}

	internal static unsafe std.fz._Node* GetIteratorNode(std.eg.const_iterator* iterator)
	{
		return *(std.fz._Node**)((byte*)iterator + 4);
	}

	/// <summary>
	/// ReleaseObject overloads pass the embedded object at a type-specific offset (12 here) to ark
	/// and return its result.
	/// </summary>
	internal static unsafe uint ReleaseObject(ATL.gc* instance)
	{
		return ark((ATL.et*)((byte*)instance + 12));
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(fd* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Free();
		*(int*)holder = 0;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(fe* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Free();
		*(int*)holder = 0;
	}

	/// <summary>
	/// Returns the address of the node's is-nil byte at offset 21.
	/// </summary>
	internal static unsafe sbyte* GetNodeIsNil(std.fz._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 21);
	}

	internal static unsafe std.fz._Node** GetNodeRight(std.fz._Node* _Pnode)
	{
		return (std.fz._Node**)((byte*)_Pnode + 8);
	}

	/// <summary>
	/// The rightmost node is read from the right slot of the head node stored at offset 24.
	/// </summary>
	internal static unsafe std.fz._Node** GetRightmost(std.eg* tree)
	{
		return (std.fz._Node**)(*(byte**)((byte*)tree + 24) + 8);
	}

	internal static unsafe void** AsVoidPointer(std.fv* _Val)
	{
		return (void**)_Val;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReserveBars(std.fk* vector, uint _Capacity)
	{
		*(int*)((byte*)vector + 12) = 0;
		*(int*)((byte*)vector + 16) = 0;
		*(int*)((byte*)vector + 20) = 0;
		// A capacity of 0 allocates nothing and returns false, with the vector left empty.
		if (_Capacity == 0u)
		{
			return false;
		}

		// 46684427 × 92 = 4294967284, the largest count whose byte size still fits in 32 bits;
		// larger requests go to auz.
		if (46684427u < _Capacity)
		{
			auz();
		}

		// Memory comes from the allocator at offset 8; for a capacity of 10, first and last point
		// at the new block and end is 920 bytes past it.
		ITS_DataSeriesBuffer.SBar* bars = (ITS_DataSeriesBuffer.SBar*)ava((std.fw*)((byte*)vector + 8), _Capacity);
		*(ITS_DataSeriesBuffer.SBar**)((byte*)vector + 12) = bars;
		*(ITS_DataSeriesBuffer.SBar**)((byte*)vector + 16) = bars;
		*(ITS_DataSeriesBuffer.SBar**)((byte*)vector + 20) = (ITS_DataSeriesBuffer.SBar*)((byte*)bars + _Capacity * 92);
		return true;
	}

	/// <summary>
	/// Moves the iterator in place through avc and returns the same iterator.
	/// </summary>
	internal static unsafe std.eg.const_iterator* PreIncrement(std.eg.const_iterator* iterator)
	{
		avc(iterator);
		return iterator;
	}

	internal static unsafe std.eg.const_iterator* PreDecrement(std.eg.const_iterator* iterator)
	{
		avb(iterator);
		return iterator;
	}

	internal static unsafe void DeleteHeldObject(std.gf* holder)
	{
		delete(*(void**)holder);
	}

	internal static unsafe sbyte* GetNodeColor(std.fz._Node* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 20);
	}

	internal static unsafe std.fz._Node** GetNodeLeft(std.fz._Node* _Pnode)
	{
		return (std.fz._Node**)_Pnode;
	}

	internal static unsafe std.fz._Node** GetNodeParent(std.fz._Node* _Pnode)
	{
		return (std.fz._Node**)((byte*)_Pnode + 4);
	}

	/// <summary>
	/// The root is read from the parent slot of the head node at offset 24.
	/// </summary>
	internal static unsafe std.fz._Node** GetRoot(std.eg* tree)
	{
		return (std.fz._Node**)(*(byte**)((byte*)tree + 24) + 4);
	}

	/// <summary>
	/// The count argument is not used; the node is freed with a single delete.
	/// </summary>
	internal static unsafe void DeallocateNode(std.gg* allocator, std.fz._Node* _Ptr, uint count)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// The slot is zeroed first so a failed lookup leaves it null; negative results from awz are
	/// reported except one specific code, which is let through with the pointer as awz left it.
	/// </summary>
	internal static unsafe es* CreateComPtr(es* pointer, details.CSymbolObjectProxy* p)
	{
		*(int*)pointer = 0;
		int hr = awz(pointer, p);
		if (hr < 0 && hr != -2147467262)
		{
			_com_issue_error(hr);
		}

		return pointer;
	}

	internal static unsafe dk* CreateComPtr(dk* pointer, IUnknown* p)
	{
		*(int*)pointer = 0;
		int hr = axa(pointer, p);
		if (hr < 0 && hr != -2147467262)
		{
			_com_issue_error(hr);
		}

		return pointer;
	}

	internal static unsafe uint ReleaseObject(atl_coclass_helper.details.gj* instance)
	{
		return ark((ATL.et*)((byte*)instance + 4));
	}

	internal static unsafe uint ReleaseObject(atl_coclass_helper.details.gk* instance)
	{
		return ark((ATL.et*)((byte*)instance + 16));
	}

	internal static unsafe uint ReleaseObject(atl_coclass_helper.details.gl* instance)
	{
		return ark((ATL.et*)((byte*)instance + 4));
	}

	internal static unsafe int OnPriceSeriesEvent(IPriceSeriesEvents* events, IUnknown* _price_seria)
	{
		return 0;
	}

	/// <summary>
	/// Starts from a failure code and switches to 0 only when InitializeCriticalSection returns
	/// normally; a structured exception with code -1073741801 is turned into a different failure
	/// code, and any other exception passes through the filter unhandled.
	/// </summary>
	internal static unsafe int InitCriticalSection(ATL.CComCriticalSection* section)
	{
		int hr = -2147467259;
		try
		{
			InitializeCriticalSection((_RTL_CRITICAL_SECTION*)section);
			hr = 0;
		}
		catch when (Marshal.GetExceptionCode() == -1073741801)
		{
			hr = -2147024882;
		}

		return hr;
	}

	/// <summary>
	/// VariantInit marks the destination empty before copying so VariantCopy does not try to clear
	/// garbage; a failed copy is reported through _com_issue_error.
	/// </summary>
	internal static unsafe _variant_t* CopyVariant(_variant_t* variant, _variant_t* varSrc)
	{
		VariantInit((tagVARIANT*)variant);
		int hr = VariantCopy((tagVARIANT*)variant, (tagVARIANT*)varSrc);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}

		return variant;
	}

	/// <summary>
	/// Drops the old data block, then wraps s in a new 12-byte block with no cached narrow string
	/// and a count of 1. s is stored without copying, so the block takes it over and
	/// ReleaseBstrData later frees it with SysFreeString.
	/// </summary>
	internal static unsafe void AttachBstr(_bstr_t* bstr, char* s)
	{
		_bstr_t.Data_t* previous = *(_bstr_t.Data_t**)bstr;
		if (previous != null)
		{
			ReleaseBstrData(previous);
			*(int*)bstr = 0;
		}

		_bstr_t.Data_t* memory = (_bstr_t.Data_t*)@new(12u);
		_bstr_t.Data_t* data;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)((byte*)memory + 4) = 0;
				*(int*)((byte*)memory + 8) = 1;
				*(char**)memory = s;
				data = memory;
			}
			else
			{
				data = null;
			}

			constructed = true;
		}
		finally
		{
			// The constructed flag is set only after the block is filled, so the finally deletes
			// the raw memory only when the try exits through an exception.
			if (!constructed)
			{
				delete((void*)memory);
			}
		}

		*(_bstr_t.Data_t**)bstr = data;
		// A failed allocation leaves the _bstr_t null and is then reported through
		// _com_issue_error.
		if (data == null)
		{
			_com_issue_error(-2147024882);
		}
	}

	/// <summary>
	/// After attaching null, the first field of the new data block is its wide-string slot; its
	/// address is returned so a caller can write a BSTR into it.
	/// </summary>
	internal static unsafe char** GetBstrAddress(_bstr_t* bstr)
	{
		AttachBstr(bstr, null);
		return *(char***)bstr;
	}

	/// <summary>
	/// Clears the formatter's first slot, the data pointer that ReleaseFormatter checks.
	/// </summary>
	internal static unsafe BugSlayerUtil.Formatter* InitFormatter(BugSlayerUtil.Formatter* formatter)
	{
		*(int*)formatter = 0;
		return formatter;
	}

	internal static unsafe void ReleaseFormatter(BugSlayerUtil.Formatter* formatter)
	{
		_bstr_t.Data_t* data = *(_bstr_t.Data_t**)formatter;
		if (data != null)
		{
			ReleaseBstrData(data);
			*(int*)formatter = 0;
		}
	}

	internal static unsafe tagVARIANT* ClearVariant(_variant_t* variant)
	{
		int hr = VariantClear((tagVARIANT*)variant);
		if (hr < 0)
		{
			_com_issue_error(hr);
		}

		return (tagVARIANT*)variant;
	}

	/// <summary>
	/// The critical section sits 4 bytes into the instance and an initialized byte at 24 bytes into
	/// the section; clearing that byte before the delete makes a second call do nothing.
	/// </summary>
	internal static unsafe void DeleteAutoCriticalSection(ATL.et* instance)
	{
		ATL.CComAutoDeleteCriticalSection* section = (ATL.CComAutoDeleteCriticalSection*)((byte*)instance + 4);
		byte* initialized = (byte*)section + 24;
		if (*initialized != 0)
		{
			*initialized = 0;
			DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
		}
	}

	internal static unsafe int IsIUnknownGuid(_GUID* rguid1)
	{
		// Compares the GUID as four 32-bit words against one fixed value; it returns 1 only when
		// all four match.
		if (*(int*)rguid1 == 0 && *(int*)((byte*)rguid1 + 4) == 0 && *(int*)((byte*)rguid1 + 8) == 192 && *(int*)((byte*)rguid1 + 12) == 1174405120)
		{
			return 1;
		}

		return 0;
	}

	/// <summary>
	/// Compares all 16 bytes as four 32-bit words and returns 1 on a full match, 0 otherwise.
	/// </summary>
	internal static unsafe int InlineIsEqualGUID(_GUID* rguid1, _GUID* rguid2)
	{
		if (*(int*)rguid1 == *(int*)rguid2 && *(int*)((byte*)rguid1 + 4) == *(int*)((byte*)rguid2 + 4) && *(int*)((byte*)rguid1 + 8) == *(int*)((byte*)rguid2 + 8) && *(int*)((byte*)rguid1 + 12) == *(int*)((byte*)rguid2 + 12))
		{
			return 1;
		}

		return 0;
	}

	internal static unsafe BugSlayerUtil.ProcessResult* InitProcessResult(BugSlayerUtil.ProcessResult* result, BugSlayerUtil.BugSlayerClient* pBugSlayer_)
	{
		*(BugSlayerUtil.BugSlayerClient**)result = pBugSlayer_;
		return result;
	}

	/// <summary>
	/// Replaces the _bstr_t's contents with a BSTR converted from the narrow string s.
	/// </summary>
	internal static unsafe _bstr_t* AssignAnsi(_bstr_t* bstr, sbyte* s)
	{
		if (s != null)
		{
			_bstr_t.Data_t* current = *(_bstr_t.Data_t**)bstr;
			sbyte* currentAnsi;
			if (current != null)
			{
				// The cached narrow copy at offset 4 is created on first use from the wide string
				// at offset 0, so this check may allocate.
				if (*(sbyte**)((byte*)current + 4) == null)
				{
					*(sbyte**)((byte*)current + 4) = ConvertBstrToString(*(char**)current);
				}

				currentAnsi = *(sbyte**)((byte*)current + 4);
			}
			else
			{
				currentAnsi = null;
			}

			// If s is the block's own cached narrow string, assigning it would release the text it
			// points into, so the value is kept as is.
			if (currentAnsi == s)
			{
				return bstr;
			}
		}

		_bstr_t.Data_t* previous = *(_bstr_t.Data_t**)bstr;
		if (previous != null)
		{
			ReleaseBstrData(previous);
			*(int*)bstr = 0;
		}

		// A null s skips the self-assignment check above and gets a new block converted from null.
		_bstr_t.Data_t* memory = (_bstr_t.Data_t*)@new(12u);
		_bstr_t.Data_t* data;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)((byte*)memory + 4) = 0;
				*(int*)((byte*)memory + 8) = 1;
				*(char**)memory = ConvertStringToBstr(s);
				data = memory;
			}
			else
			{
				data = null;
			}

			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)memory);
			}
		}

		*(_bstr_t.Data_t**)bstr = data;
		if (data == null)
		{
			_com_issue_error(-2147024882);
		}

		return bstr;
	}

	/// <summary>
	/// The saved error code sits at offset 4 in these helper structs and is written back with
	/// SetLastError.
	/// </summary>
	internal static unsafe void RestoreLastError(BugSlayerUtil.BuilderHelp.ir* saved)
	{
		SetLastError((uint)(*(int*)((byte*)saved + 4)));
	}

	internal static unsafe void RestoreLastError(BugSlayerUtil.BuilderHelp.iu* saved)
	{
		SetLastError((uint)(*(int*)((byte*)saved + 4)));
	}

	/// <summary>
	/// Builds the joined string in a new block through azy before releasing the old one, because
	/// azy reads the current text from bstr; releasing first could free that text.
	/// </summary>
	internal static unsafe _bstr_t* AppendBstr(_bstr_t* bstr, _bstr_t* s)
	{
		_bstr_t.Data_t* memory = (_bstr_t.Data_t*)@new(12u);
		_bstr_t.Data_t* data;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				data = (_bstr_t.Data_t*)azy(memory, bstr, s);
			}
			else
			{
				data = null;
			}

			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)memory);
			}
		}

		// On a failed allocation the error is reported before bstr is touched, so the old value is
		// still there.
		if (data == null)
		{
			_com_issue_error(-2147024882);
		}

		_bstr_t.Data_t* previous = *(_bstr_t.Data_t**)bstr;
		if (previous != null)
		{
			ReleaseBstrData(previous);
			*(int*)bstr = 0;
		}

		*(_bstr_t.Data_t**)bstr = data;
		return bstr;
	}

	/// <summary>
	/// Works like AssignAnsi but does not release a previous block, so bstr must not hold one yet
	/// or that block's reference would be lost.
	/// </summary>
	internal static unsafe _bstr_t* ConstructBstr(_bstr_t* bstr, sbyte* s)
	{
		_bstr_t.Data_t* memory = (_bstr_t.Data_t*)@new(12u);
		_bstr_t.Data_t* data;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)((byte*)memory + 4) = 0;
				*(int*)((byte*)memory + 8) = 1;
				*(char**)memory = ConvertStringToBstr(s);
				data = memory;
			}
			else
			{
				data = null;
			}

			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)memory);
			}
		}

		*(_bstr_t.Data_t**)bstr = data;
		if (data == null)
		{
			_com_issue_error(-2147024882);
		}

		return bstr;
	}

	/// <summary>
	/// Unlike the ATL version, this catches every exception: code -1073741801 maps to one failure
	/// code and any other code to a second one. Success returns 0.
	/// </summary>
	internal static unsafe int InitCriticalSection(BugSlayerUtil.CComCriticalSection* section)
	{
		int hr = 0;
		try
		{
			InitializeCriticalSection((_RTL_CRITICAL_SECTION*)section);
		}
		catch
		{
			int code;
			if (-1073741801 != Marshal.GetExceptionCode())
			{
				code = -2147467259;
			}
			else
			{
				code = -2147024882;
			}

			hr = code;
		}

		return hr;
	}

	/// <summary>
	/// Placement-style delete that takes two pointers and does nothing.
	/// </summary>
	internal static unsafe void delete(void* pointer, void* place)
	{
	}

	internal static unsafe void SwapBytes(sbyte* _Left, sbyte* _Right)
	{
		// Equal pointers are skipped; swapping a byte with itself would leave it the same anyway.
		if (_Left != _Right)
		{
			sbyte value = *_Left;
			*_Left = *_Right;
			*_Right = value;
		}
	}

	internal static unsafe void DeleteLock(ix* section)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)section);
	}

	/// <summary>
	/// The static flag is cleared only when the guard's first byte is 0; the other ClearInitFlag
	/// overloads do the same for acc and acd.
	/// </summary>
	internal static unsafe void ClearInitFlag(BugSlayerUtil.iy* guard)
	{
		if (*(byte*)guard == 0)
		{
			acb = false;
		}
	}

	internal static unsafe void ClearInitFlag(BugSlayerUtil.iz* guard)
	{
		if (*(byte*)guard == 0)
		{
			acc = false;
		}
	}

	internal static unsafe void ClearInitFlag(BugSlayerUtil.ja* guard)
	{
		if (*(byte*)guard == 0)
		{
			acd = false;
		}
	}

	/// <summary>
	/// The guard keeps a pointer to the critical section in its first slot; this leaves that
	/// section.
	/// </summary>
	internal static unsafe void LeaveGuard(ix.Guard* guard)
	{
		LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)guard);
	}

	/// <summary>
	/// Unlike the attach form, this copies s with SysAllocString; a null copy from a non-null s is
	/// reported as an allocation failure, while a null s gives a block whose wide string is null.
	/// </summary>
	internal static unsafe _bstr_t* ConstructBstr(_bstr_t* bstr, char* s)
	{
		_bstr_t.Data_t* memory = (_bstr_t.Data_t*)@new(12u);
		_bstr_t.Data_t* data;
		bool constructed = false;
		try
		{
			if (memory != null)
			{
				*(int*)((byte*)memory + 4) = 0;
				*(int*)((byte*)memory + 8) = 1;
				char* copy = SysAllocString(s);
				*(char**)memory = copy;
				if (copy == null && s != null)
				{
					_com_issue_error(-2147024882);
				}

				data = memory;
			}
			else
			{
				data = null;
			}

			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete((void*)memory);
			}
		}

		*(_bstr_t.Data_t**)bstr = data;
		if (data == null)
		{
			_com_issue_error(-2147024882);
		}

		return bstr;
	}

	/// <summary>
	/// Drops one reference from the block's count at offset 8; when it reaches 0, the wide string,
	/// the cached narrow string and the block itself are freed. For example, a block shared by two
	/// _bstr_t values goes from 2 to 1 and nothing is freed.
	/// </summary>
	internal static unsafe uint ReleaseBstrData(_bstr_t.Data_t* data)
	{
		// The count is decremented through the pointer before data is checked for null, so data
		// must not be null.
		uint count = (uint)InterlockedDecrement((int*)((byte*)data + 8));
		if (count == 0u && data != null)
		{
			char* wide = *(char**)data;
			if (wide != null)
			{
				SysFreeString(wide);
			}

			void* narrow = *(void**)((byte*)data + 4);
			if (narrow != null)
			{
				delete(narrow);
			}

			delete((void*)data);
		}

		return count;
	}

	/// <summary>
	/// Releases the block, then clears the pointer so the _bstr_t no longer refers to the freed
	/// data.
	/// </summary>
	internal static unsafe void ReleaseBstr(_bstr_t* bstr)
	{
		_bstr_t.Data_t* data = *(_bstr_t.Data_t**)bstr;
		if (data != null)
		{
			ReleaseBstrData(data);
			*(int*)bstr = 0;
		}
	}

	internal static unsafe _variant_t* InitVariant(_variant_t* variant)
	{
		VariantInit((tagVARIANT*)variant);
		return variant;
	}

	/// <summary>
	/// Any failure code from VariantClear is ignored here, unlike ClearVariant, which reports it.
	/// </summary>
	internal static unsafe void DestroyVariant(_variant_t* variant)
	{
		VariantClear((tagVARIANT*)variant);
	}

	internal static unsafe void RestoreLastError(BugSlayerUtil.BuilderHelp.jh* saved)
	{
		SetLastError((uint)(*(int*)((byte*)saved + 4)));
	}

	internal static unsafe ITS_BugSlayerUtil.IBugSlayer* GetInterfaceOrThrow(iw* pointer)
	{
		ITS_BugSlayerUtil.IBugSlayer* rawInterface = *(ITS_BugSlayerUtil.IBugSlayer**)pointer;
		if (rawInterface == null)
		{
			_com_issue_error(-2147467261);
		}

		return rawInterface;
	}

	/// <summary>
	/// This struct keeps the saved code at offset 0 instead of 4.
	/// </summary>
	internal static unsafe void RestoreLastError(BugSlayerUtil.SaveLastError* saved)
	{
		SetLastError((uint)(*(int*)saved));
	}

	internal static unsafe void RestoreLastError(BugSlayerUtil.Builder* saved)
	{
		SetLastError((uint)(*(int*)((byte*)saved + 4)));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Identity([MarshalAs(UnmanagedType.U1)] bool x)
	{
		return x;
	}

	/// <summary>
	/// Frees COM task memory held in the first slot and clears the slot so it no longer refers to
	/// the freed block.
	/// </summary>
	internal static unsafe void FreeTaskMemory(ATL.jj* holder)
	{
		CoTaskMemFree(*(void**)holder);
		*(int*)holder = 0;
	}

	/// <summary>
	/// Accepts any object list and does nothing with it, returning 0.
	/// </summary>
	internal static unsafe int SetPageObjects(CChartingPluginPropertyPageImpl* page, uint nObjects, IUnknown** ppUnk)
	{
		return 0;
	}

	/// <summary>
	/// The page window handle sits at offset 80. While the window still exists, the managed object
	/// held by the GCHandle at 84 is detached and the field at 4 is cleared; the stored handle is
	/// zeroed in either case.
	/// </summary>
	internal static unsafe int DeactivatePage(ATL.jl* page)
	{
		HWND__* window = *(HWND__**)((byte*)page + 80);
		if (window != null)
		{
			if (IsWindow(window) != 0)
			{
				GCHandle handle = (GCHandle)new IntPtr(*(int*)((byte*)page + 84));
				handle.Target = null;
				*(int*)((byte*)page + 4) = 0;
			}

			*(int*)((byte*)page + 80) = 0;
		}

		return 0;
	}

	/// <summary>
	/// Without a window handle at offset 80 a fixed failure code is returned; otherwise the show
	/// command is passed straight to ShowWindow.
	/// </summary>
	internal static unsafe int ShowPage(ATL.jl* page, uint nCmdShow)
	{
		HWND__* window = *(HWND__**)((byte*)page + 80);
		if (window == null)
		{
			return -2147418113;
		}

		ShowWindow(window, (int)nCmdShow);
		return 0;
	}

	internal static unsafe int MovePage(ATL.jl* page, tagRECT* pRect)
	{
		HWND__* window = *(HWND__**)((byte*)page + 80);
		if (window == null)
		{
			return -2147418113;
		}

		if (pRect == null)
		{
			return -2147467261;
		}

		// The rectangle is stored as left, top, right, bottom, and MoveWindow takes width and
		// height; for {10, 20, 110, 70} the window moves to (10, 20) with size 100 × 50, and the
		// last argument 1 requests a repaint.
		int top = *(int*)((byte*)pRect + 4);
		int left = *(int*)pRect;
		MoveWindow(window, left, top, *(int*)((byte*)pRect + 8) - left, *(int*)((byte*)pRect + 12) - top, 1);
		return 0;
	}

	/// <summary>
	/// Returns 1 when the int at offset 40 is 0, and 0 otherwise.
	/// </summary>
	internal static unsafe int IsPageDirty(ATL.jl* page)
	{
		return *(int*)((byte*)page + 40) == 0 ? 1 : 0;
	}

	internal static unsafe int TranslatePageAccelerator(ATL.jl* page, tagMSG* pMsg)
	{
		uint message = *(uint*)((byte*)pMsg + 4);
		// Only messages numbered 256–265 or 512–526 are offered to IsDialogMessageW; the result is
		// 0 when the dialog handled the message and 1 otherwise, and any other message returns 1.
		if (message >= 256u && message <= 265u || message >= 512u && message <= 526u)
		{
			return IsDialogMessageW(*(HWND__**)((byte*)page + 80), pMsg) == 0 ? 1 : 0;
		}

		return 1;
	}

	internal static unsafe ChartingPlugin.IPropertiesWnd GetPropertiesWindow(jm* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (ChartingPlugin.IPropertiesWnd)handle.Target;
	}

	internal static unsafe uint ReleaseObject(atl_coclass_helper.details.jo* instance)
	{
		return ark((ATL.et*)((byte*)instance + 48));
	}

	/// <summary>
	/// Appends nLen characters from lpsz to the BSTR held in bstr. A null lpsz, or a zero nLen
	/// while a BSTR already exists, changes nothing and returns 0.
	/// </summary>
	internal static unsafe int AppendToBstr(ATL.CComBSTR* bstr, char* lpsz, int nLen)
	{
		if (lpsz != null)
		{
			char* current = *(char**)bstr;
			if (current == null || nLen != 0)
			{
				int length = (int)SysStringLen(current);
				// With int wraparound, a sum too large for an int turns negative and is less than
				// length, so the oversized request fails with an out-of-memory code and nothing is
				// allocated.
				if (nLen + length < length)
				{
					return -2147024882;
				}

				char* combined = SysAllocStringLen(null, (uint)(nLen + length));
				if (combined == null)
				{
					return -2147024882;
				}

				// Appending "cd" (nLen 2) to "ab" gives a 4-character buffer: 4 bytes of the old
				// text are copied, 4 more bytes go in after it, and a terminator is written at
				// index 4.
				if (SysStringLen(*(char**)bstr) > 0u)
				{
					CheckedMemoryCopy(combined, (uint)((nLen + length) << 1), *(char**)bstr, (uint)(length << 1));
				}

				uint appendBytes = (uint)(nLen * 2);
				CheckedMemoryCopy(combined + length, appendBytes, lpsz, appendBytes);
				combined[nLen + length] = '\0';
				// The old BSTR is freed only after its text has been copied into the new one.
				SysFreeString(*(char**)bstr);
				*(char**)bstr = combined;
				return 0;
			}
		}

		return 0;
	}

	internal static unsafe void FreeComBstr(ATL.CComBSTR* bstr)
	{
		SysFreeString(*(char**)bstr);
	}

	/// <summary>
	/// A memcpy_s result of 0 or 80 returns normally. For other results bdq is called with fixed
	/// codes: 12 starts with three codes, 22 and 34 start with two, and any other value passes one.
	/// </summary>
	internal static unsafe void CheckedMemoryCopy(void* _S1, uint _S1max, void* _S2, uint _N)
	{
		switch (memcpy_s(_S1, _S1max, _S2, _N))
		{
			case 0:
			case 80:
				return;
			case 12:
				bdq(-2147024882);
				bdq(-2147024809);
				bdq(-2147467259);
				return;
			case 22:
			case 34:
				bdq(-2147024809);
				bdq(-2147467259);
				return;
			default:
				bdq(-2147467259);
				return;
		}
	}

	internal static unsafe int CommandReturnsZero(details.MCCommandImpl* command)
	{
		return 0;
	}

	/// <summary>
	/// Returns the command's own address cut down to a 32-bit int.
	/// </summary>
	internal static unsafe int CommandReturnsSelf(details.MCCommandImpl* command)
	{
		return (int)command;
	}

	internal static unsafe int CommandReturnsOne(details.MCCommandImpl* command)
	{
		return 1;
	}

	internal static unsafe ChartingPlugin.IDrawObject GetDrawObject(fh* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (ChartingPlugin.IDrawObject)handle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeHandle(jx* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		handle.Free();
		*(int*)holder = 0;
	}

	internal static unsafe ChartingPlugin.IDrawObjectCommand GetDrawObjectCommand(jx* holder)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)holder);
		return (ChartingPlugin.IDrawObjectCommand)handle.Target;
	}

	internal static unsafe uint ReleaseObject(atl_coclass_helper.details.jz* instance)
	{
		return ark((ATL.et*)((byte*)instance + 4));
	}

	/// <summary>
	/// Registers bfd with the module exit list so it runs at exit.
	/// </summary>
	internal static unsafe void RegisterExitHandler()
	{
		_atexit_m((delegate*<void>)&bfd);
	}

	internal static unsafe void TerminateAtlModule(ATL.ke* module)
	{
		bip((ATL.CAtlModule*)module);
	}

	/// <summary>
	/// The module's lock count sits at offset 8; LockModule and UnlockModule change it atomically,
	/// and GetModuleLockCount reads it without synchronization.
	/// </summary>
	internal static unsafe int LockModule(ATL.CAtlModule* module)
	{
		return InterlockedIncrement((int*)((byte*)module + 8));
	}

	internal static unsafe int UnlockModule(ATL.CAtlModule* module)
	{
		return InterlockedDecrement((int*)((byte*)module + 8));
	}

	internal static unsafe int GetModuleLockCount(ATL.CAtlModule* module)
	{
		return *(int*)((byte*)module + 8);
	}

	/// <summary>
	/// Both overloads refuse registry updates and return a fixed failure code without using their
	/// arguments.
	/// </summary>
	internal static unsafe int UpdateRegistryNotSupported(ATL.CComModule* module, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return -2147467259;
	}

	internal static unsafe int UpdateRegistryNotSupported(ATL.CComModule* module, char* lpszRes, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return -2147467259;
	}

	internal static unsafe int UpdateRegistryFromResource(ATL.CComModule* module, uint nResID, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return bft((ATL.CAtlModule*)module, nResID, bRegister, pMapEntries);
	}

	/// <summary>
	/// This object answers every interface query with a fixed failure code, and AddRef and Release
	/// return the constants 1 and 0, so it keeps no reference count.
	/// </summary>
	internal static unsafe int RegObjectQueryInterface(ATL.CRegObject* regObject, _GUID* riid, void** ppvObject)
	{
		return -2147467263;
	}

	internal static unsafe uint RegObjectAddRef(ATL.CRegObject* regObject)
	{
		return 1u;
	}

	internal static unsafe uint RegObjectRelease(ATL.CRegObject* regObject)
	{
		return 0u;
	}

	/// <summary>
	/// Frees the key array at offset 0 and the value array at 4 and sets the count at 8 to 0; the
	/// strings they point to are not freed here.
	/// </summary>
	internal static unsafe void RemoveAll(ATL.kf* map)
	{
		void* keys = *(void**)map;
		if (keys != null)
		{
			free(keys);
			*(int*)map = 0;
		}

		void* values = *(void**)((byte*)map + 4);
		if (values != null)
		{
			free(values);
			*(int*)((byte*)map + 4) = 0;
		}

		*(int*)((byte*)map + 8) = 0;
	}

	/// <summary>
	/// Unlike RemoveAll, this first frees each key and value string through FreeArray, then the two
	/// arrays; the count at offset 8 is read again on each loop pass.
	/// </summary>
	internal static unsafe int ClearReplacements(ATL.CExpansionVector* vector)
	{
		for (int index = 0; index < *(int*)((byte*)vector + 8); index++)
		{
			FreeArray(*(void**)bgb((ATL.kf*)vector, index));
			FreeArray(*(void**)bgx((ATL.kf*)vector, index));
		}

		void* keys = *(void**)vector;
		if (keys != null)
		{
			free(keys);
			*(int*)vector = 0;
		}

		void* values = *(void**)((byte*)vector + 4);
		if (values != null)
		{
			free(values);
			*(int*)((byte*)vector + 4) = 0;
		}

		*(int*)((byte*)vector + 8) = 0;
		return 0;
	}

	/// <summary>
	/// The replacement map sits 4 bytes into the registry object.
	/// </summary>
	internal static unsafe int ClearReplacements(ATL.CRegObject* regObject)
	{
		return ClearReplacements((ATL.CExpansionVector*)((byte*)regObject + 4));
	}

	/// <summary>
	/// Copies lp into lpDest, doubling each single quote while there is room, and always writes a
	/// terminator within destSizeInChars characters. A size of 0 writes nothing at all.
	/// </summary>
	internal static unsafe void CopyEscapingQuotes(char* lpDest, uint destSizeInChars, char* lp)
	{
		if (destSizeInChars != 0u)
		{
			uint count = 0u;
			uint limit = destSizeInChars - 1u;
			while (count < limit)
			{
				char current = *lp;
				if (current == '\0')
				{
					break;
				}

				*lpDest = current;
				lpDest++;
				if (*lp == '\'')
				{
					// An added quote counts toward the limit, so with a size of 4 and input a'b
					// the output is a, ', ' and a terminator, and the b is dropped.
					count = count + 1u;
					if (count < destSizeInChars - 1u)
					{
						*lpDest = '\'';
						lpDest++;
					}
				}

				lp++;
				count = count + 1u;
			}

			*lpDest = '\0';
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ocscpy_s(char* dest, uint maxSize, char* src)
	{
		int length = lstrlenW(src);
		return memcpy_s(dest, maxSize << 1, src, (uint)(length * 2 + 2)) == 0;
	}

	internal static unsafe void FreeAndClear(ATL.kh* holder)
	{
		FreeArray(*(void**)holder);
		*(int*)holder = 0;
	}

	internal static unsafe void PlacementDelete(void* pointer, char** place)
	{
	}

	/// <summary>
	/// Writes key and value at index nIndex of the two 4-byte-slot arrays; the finally blocks call
	/// PlacementDelete, which does nothing.
	/// </summary>
	internal static unsafe void SetAt(ATL.kf* map, int nIndex, char** key, char** val)
	{
		int offset = nIndex * 4;
		char** keySlot = (char**)(*(byte**)map + offset);
		bool keyStored = false;
		try
		{
			if (keySlot != null)
			{
				*keySlot = *key;
			}

			keyStored = true;
		}
		finally
		{
			if (!keyStored)
			{
				PlacementDelete(keySlot, (char**)(*(byte**)map + nIndex * 4));
			}
		}

		char** valueSlot = (char**)(*(byte**)((byte*)map + 4) + offset);
		bool valueStored = false;
		try
		{
			if (valueSlot != null)
			{
				*valueSlot = *val;
			}

			valueStored = true;
		}
		finally
		{
			if (!valueStored)
			{
				PlacementDelete(valueSlot, (char**)(*(byte**)((byte*)map + 4) + nIndex * 4));
			}
		}
	}

	/// <summary>
	/// Grows both arrays by one slot, stores the pair at the old count and raises the count, so a
	/// map of 2 gets arrays of 3 and the pair goes in at index 2. Returns 1 on success and 0 on
	/// failure.
	/// </summary>
	internal static unsafe int Add(ATL.kf* map, char** key, char** val)
	{
		char** keys = (char**)_recalloc(*(void**)map, (uint)(*(int*)((byte*)map + 8) + 1), 4u);
		if (keys == null)
		{
			return 0;
		}

		*(char***)map = keys;
		// If this second reallocation fails, the key array has already grown while the count stays
		// the same, and the method returns 0.
		char** values = (char**)_recalloc(*(void**)((byte*)map + 4), (uint)(*(int*)((byte*)map + 8) + 1), 4u);
		if (values == null)
		{
			return 0;
		}

		*(char***)((byte*)map + 4) = values;
		SetAt(map, *(int*)((byte*)map + 8), key, val);
		*(int*)((byte*)map + 8) = *(int*)((byte*)map + 8) + 1;
		return 1;
	}

	internal static unsafe void FreeHeap(ATL.ki* buffer)
	{
		free(*(void**)buffer);
	}

	/// <summary>
	/// The buffer keeps inline storage right after its pointer field; the pointer is freed only
	/// when it points somewhere else, meaning at heap memory from AllocateHeap.
	/// </summary>
	internal static unsafe void FreeHeapIfAllocated(ATL.ki* buffer)
	{
		if (*(byte**)buffer != (byte*)buffer + 4)
		{
			FreeHeap(buffer);
		}
	}

	/// <summary>
	/// A failed malloc is passed to bdq with a fixed code; the result, null on failure, is then
	/// stored in the buffer.
	/// </summary>
	internal static unsafe void AllocateHeap(ATL.ki* buffer, uint nBytes)
	{
		char* memory = (char*)malloc(nBytes);
		if (memory == null)
		{
			bdq(-2147024882);
		}

		*(char**)buffer = memory;
	}

	/// <summary>
	/// Turns a count of 2-byte characters into bytes in 64 bits, so 10 elements give 20 bytes; a
	/// size that does not fit in 32 bits goes to bdq and the size stays 0.
	/// </summary>
	internal static unsafe char* Allocate(ATL.ki* buffer, uint nElements)
	{
		ulong bytes = nElements * 2ul;
		uint size = 0u;
		if (bytes <= uint.MaxValue)
		{
			size = (uint)bytes;
		}
		else
		{
			bdq(-2147024809);
		}

		return bgr(buffer, size);
	}

	/// <summary>
	/// Leaves zero and values that are already negative as they are; a positive error becomes
	/// (error &amp; 0xFFFF) | 0x80070000, so error 5 gives -2147024891.
	/// </summary>
	internal static int HResultFromLastError()
	{
		uint error = GetLastError();
		if ((int)error <= 0)
		{
			return (int)error;
		}

		return (int)(error & 65535u | 2147942400u);
	}

	/// <summary>
	/// Any starting size under 100 is raised to 1000 characters, so 50 gives 1000 characters, or
	/// 2000 bytes. Position 0 is stored at +0, the capacity at +4 and the buffer at +8.
	/// </summary>
	internal static unsafe ATL.CRegParser.CParseBuffer* InitParseBuffer(ATL.CRegParser.CParseBuffer* buffer, int nInitial)
	{
		if (nInitial < 100)
		{
			nInitial = 1000;
		}

		*(int*)buffer = 0;
		*(int*)((byte*)buffer + 4) = nInitial;
		ulong bytes = (uint)nInitial * 2ul;
		void* memory;
		if (bytes <= uint.MaxValue)
		{
			memory = CoTaskMemAlloc((uint)bytes);
		}
		else
		{
			memory = null;
		}

		*(void**)((byte*)buffer + 8) = memory;
		if (memory != null)
		{
			*(short*)memory = 0;
		}

		return buffer;
	}

	internal static unsafe void FreeParseBuffer(ATL.CRegParser.CParseBuffer* buffer)
	{
		CoTaskMemFree(*(void**)((byte*)buffer + 8));
	}

	/// <summary>
	/// Multiplies in 64 bits and returns null when the product does not fit in 32 bits; 65536 ×
	/// 65536 is 2^32, so that request fails without calling CoTaskMemRealloc.
	/// </summary>
	internal static unsafe void* ReallocArray(void* pvMemory, uint nCount, uint nSize)
	{
		ulong bytes = (ulong)nCount * (ulong)nSize;
		if (bytes > uint.MaxValue)
		{
			return null;
		}

		return CoTaskMemRealloc(pvMemory, (uint)bytes);
	}

	internal static unsafe int AppendChar(ATL.CRegParser.CParseBuffer* buffer, char* pch)
	{
		return bhb(buffer, pch, 1);
	}

	/// <summary>
	/// Steps with CharNextW instead of a plain increment; returns a pointer to the first match, or
	/// null for a null input or when no match is found before the terminator.
	/// </summary>
	internal static unsafe char* FindChar(char* lpsz, [MarshalAs(UnmanagedType.U2)] char ch)
	{
		if (lpsz == null)
		{
			return null;
		}

		while (*lpsz != '\0')
		{
			if (*lpsz == ch)
			{
				return lpsz;
			}

			lpsz = CharNextW(lpsz);
		}

		return null;
	}

	internal static unsafe void FreeHeap(ATL.kj* buffer)
	{
		free(*(void**)buffer);
	}

	internal static unsafe void FreeHeapIfAllocated(ATL.kj* buffer)
	{
		if (*(byte**)buffer != (byte*)buffer + 4)
		{
			FreeHeap(buffer);
		}
	}

	internal static unsafe void AllocateHeap(ATL.kj* buffer, uint nBytes)
	{
		char* memory = (char*)malloc(nBytes);
		if (memory == null)
		{
			bdq(-2147024882);
		}

		*(char**)buffer = memory;
	}

	internal static unsafe char* Allocate(ATL.kj* buffer, uint nElements)
	{
		ulong bytes = nElements * 2ul;
		uint size = 0u;
		if (bytes <= uint.MaxValue)
		{
			size = (uint)bytes;
		}
		else
		{
			bdq(-2147024809);
		}

		return bhm(buffer, size);
	}

	internal static unsafe void FreeHeap(ATL.kk* buffer)
	{
		free(*(void**)buffer);
	}

	internal static unsafe void FreeHeapIfAllocated(ATL.kk* buffer)
	{
		if (*(byte**)buffer != (byte*)buffer + 4)
		{
			FreeHeap(buffer);
		}
	}

	internal static unsafe void AllocateHeap(ATL.kk* buffer, uint nBytes)
	{
		byte* memory = (byte*)malloc(nBytes);
		if (memory == null)
		{
			bdq(-2147024882);
		}

		*(byte**)buffer = memory;
	}

	/// <summary>
	/// Elements here are one byte each, so the byte count equals nElements and always fits in 32
	/// bits.
	/// </summary>
	internal static unsafe byte* Allocate(ATL.kk* buffer, uint nElements)
	{
		ulong bytes = nElements;
		uint size = 0u;
		if (bytes <= uint.MaxValue)
		{
			size = (uint)bytes;
		}
		else
		{
			bdq(-2147024809);
		}

		return bht(buffer, size);
	}

	/// <summary>
	/// Passes the wcsncpy_s result through after the same bdq handling as CheckedMemoryCopy; an
	/// unlisted code calls bdq with a fixed code and then returns 0.
	/// </summary>
	internal static unsafe int CheckedStringCopy(char* _Dest, uint _SizeInChars, char* _Source, uint _Count)
	{
		int error = wcsncpy_s(_Dest, _SizeInChars, _Source, _Count);
		switch (error)
		{
			case 0:
			case 80:
				return error;
			case 12:
				bdq(-2147024882);
				bdq(-2147024809);
				return error;
			case 22:
			case 34:
				bdq(-2147024809);
				return error;
			default:
				bdq(-2147467259);
				return 0;
		}
	}

	/// <summary>
	/// Returns RegCloseKey's result, or 0 when no key is open; the handle and the field at offset 4
	/// are both cleared so the key object reads as closed.
	/// </summary>
	internal static unsafe int CloseKey(ATL.CRegKey* key)
	{
		int result = 0;
		HKEY__* handle = *(HKEY__**)key;
		if (handle != null)
		{
			result = RegCloseKey(handle);
			*(int*)key = 0;
		}

		*(int*)((byte*)key + 4) = 0;
		return result;
	}

	/// <summary>
	/// Same steps as CloseKey, but the close result is discarded.
	/// </summary>
	internal static unsafe void DisposeKey(ATL.CRegKey* key)
	{
		HKEY__* handle = *(HKEY__**)key;
		if (handle != null)
		{
			RegCloseKey(handle);
			*(int*)key = 0;
		}

		*(int*)((byte*)key + 4) = 0;
	}

	/// <summary>
	/// Same conversion as HResultFromLastError, applied to the error code passed in instead of the
	/// thread's last error.
	/// </summary>
	internal static int HResultFromWin32(uint nError)
	{
		if ((int)nError <= 0)
		{
			return (int)nError;
		}

		return (int)(nError & 65535u | 2147942400u);
	}

	/// <summary>
	/// Forwards the named-resource form of the request to bft on the module object.
	/// </summary>
	internal static unsafe int UpdateRegistryFromResource(ATL.CComModule* module, char* lpszRes, int bRegister, ATL._ATL_REGMAP_ENTRY* pMapEntries)
	{
		return bft((ATL.CAtlModule*)module, lpszRes, bRegister, pMapEntries);
	}
}
