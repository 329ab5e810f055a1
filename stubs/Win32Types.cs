// Stand-ins for the Win32 structures the module names; it reaches them only through pointers.
internal struct HWND__ { }

internal struct _GUID { }

// The critical-section record of kernel32, opaque to the module (see stubs/Win32.cs).
internal struct _RTL_CRITICAL_SECTION { }

internal enum __enative_startup_state
{
    __uninitialized,
    __initializing,
    __initialized
}
