// The Win32 calls the module makes to winmm, kernel32 and user32 (timeGetTime, timeEndPeriod,
// CreateEventA, the critical-section calls, GetDoubleClickTime, MessageBoxA, SetCurrentDirectoryA),
// done for real on this system where it can do the work.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal partial class Module1
{
    [DllImport("libc")]
    private static extern int eventfd(uint initval, int flags);

    [DllImport("libc")]
    private static extern unsafe int chdir(sbyte* path);

    // Milliseconds since the system started, wrapping after 49.7 days as timeGetTime does.
    internal static uint timeGetTime()
    {
        return (uint)Environment.TickCount;
    }

    // The timer resolution here is fixed, so there is no raised period to give back: TIMERR_NOERROR.
    internal static uint timeEndPeriod(uint uPeriod)
    {
        return 0u;
    }

    // Windows' default double-click time.
    internal static uint GetDoubleClickTime()
    {
        return 500u;
    }

    /// <summary>
    /// The event is an eventfd whose counter holds the signaled state (1 = signaled), so the handle
    /// is a real file descriptor that CloseHandle closes. The name, attributes and manual reset are
    /// not used: nothing in the module waits on or resets it. NULL on failure, as Win32.
    /// </summary>
    internal static unsafe void* CreateEventA(int lpEventAttributes, int bManualReset, int bInitialState, int lpName)
    {
        int fd = eventfd(bInitialState != 0 ? 1u : 0u, 0);
        return fd < 0 ? null : (void*)fd;
    }

    /// <summary>
    /// The caller's record holds in its first 4 bytes a GCHandle of a managed lock object; Monitor,
    /// like a critical section, is owned by a thread and re-entrant for it, and spins by itself
    /// before it waits, so the spin count is not kept. The module never leaves the lock (it has no
    /// LeaveCriticalSection call), so none is given here.
    /// </summary>
    internal static unsafe int InitializeCriticalSectionAndSpinCount(_RTL_CRITICAL_SECTION* lpCriticalSection, uint dwSpinCount)
    {
        *(IntPtr*)lpCriticalSection = GCHandle.ToIntPtr(GCHandle.Alloc(new object()));
        return 1;
    }

    internal static unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        Monitor.Enter(GCHandle.FromIntPtr(*(IntPtr*)lpCriticalSection).Target);
    }

    internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection)
    {
        GCHandle.FromIntPtr(*(IntPtr*)lpCriticalSection).Free();
    }

    /// <summary>
    /// No desktop here: the caption (Windows' "Error" when it is null) and the text go to stderr as
    /// "caption: text", and the box counts as closed with OK (IDOK).
    /// </summary>
    internal static unsafe int MessageBoxA(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
    {
        string caption = lpCaption != null ? new string(lpCaption) : "Error";
        Console.Error.WriteLine(caption + ": " + new string(lpText));
        return 1;
    }

    // Nonzero on success, as Win32; chdir gives 0 on success.
    internal static unsafe int SetCurrentDirectoryA(sbyte* lpPathName)
    {
        return chdir(lpPathName) == 0 ? 1 : 0;
    }
}
