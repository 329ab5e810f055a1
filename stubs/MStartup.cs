// The C++/CLI start-up that MSVC links into a mixed-mode module (msvcmrt's mstartup: the module's
// state, LanguageSupport's stages, DefaultDomain, the managed atexit lists, the global lock's
// handle) and the CRT's _cexit. It replaces those library pieces; the module calls them by the
// names below.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Progress = CrtImplementationDetails.Progress;

internal partial class Module1
{
    // Initialized, Uninitialized (DomainUnload ran), the loads of the module and the global lock's
    // references; the parts initialized, the default domain entered, the native part started by this
    // start-up (NativeStartedHere: _cexit is owed); the progress of each stage.
    internal static int Initialized, Uninitialized, LoadCount, GlobalLockReferences;
    internal static bool InitializedPerAppDomain, InitializedPerProcess, DefaultDomainEntered, InitializedNative, NativeStartedHere;
    internal static Progress.State NativeProgress, PerProcessProgress, PerAppDomainProgress, VtablesProgress;
    internal static unsafe std._Fac_node* FacetList;
    internal static unsafe void* GlobalLockHandle;
    internal static __enative_startup_state __native_startup_state;
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    // The managed atexit lists: per process (_atexit_m) and per appdomain (_atexit_m_appdomain).
    internal static readonly List<System.IntPtr> ProcessExitCallbacks = new List<System.IntPtr>();
    internal static readonly List<System.IntPtr> AppDomainExitCallbacks = new List<System.IntPtr>();

    [DllImport("libc")]
    private static extern unsafe int fflush(void* stream);

    // The module constructor MSVC emits (<Module>'s .cctor): the start-up runs once, when the
    // module is first used.
    static unsafe Module1()
    {
        CrtImplementationDetails.LanguageSupport languageSupport;
        ConstructLanguageSupport(&languageSupport);
        try
        {
            InitializeLanguageSupport(&languageSupport);
        }
        finally
        {
            DestructLanguageSupport(&languageSupport);
        }
    }

    // LanguageSupport::_Initialize. Each stage roots its failure message first, so a throw reports
    // it. The module's initializers left are InitializeGlobalByteArray (per process) and
    // RegisterFacTidy (per appdomain); it has no native or vtable ones.
    internal static unsafe void InitializeLanguageSupportStages(CrtImplementationDetails.LanguageSupport* self)
    {
        if (System.AppDomain.CurrentDomain.IsDefaultAppDomain())
        {
            InitializeDefaultAppDomain(self);
        }
        GcRootAssign((GcRootString*)self, "The C++ module failed to load during vtable initialization.\n");
        VtablesProgress = Progress.State.Started;
        VtablesProgress = Progress.State.Completed;
        if (NeedsInitialization())
        {
            GcRootAssign((GcRootString*)self, "The C++ module failed to load during native initialization.\n");
            InitializedNative = true;
            // MSVC ends the process here (_amsg_exit) when called under the loader lock; here the
            // stage fails.
            if (!IsSafeForManagedCode())
            {
                throw new System.InvalidOperationException("Managed code cannot run inside DllMain.");
            }
            if (__native_startup_state == __enative_startup_state.__uninitialized)
            {
                NativeProgress = Progress.State.Started;
                __native_startup_state = __enative_startup_state.__initialized;
                NativeStartedHere = true;
                NativeProgress = Progress.State.Completed;
            }
            GcRootAssign((GcRootString*)self, "The C++ module failed to load during process initialization.\n");
            PerProcessProgress = Progress.State.Started;
            InitializeGlobalByteArray();
            PerProcessProgress = Progress.State.Completed;
            InitializedPerProcess = true;
        }
        GcRootAssign((GcRootString*)self, "The C++ module failed to load during appdomain initialization.\n");
        PerAppDomainProgress = Progress.State.Started;
        RegisterFacTidy();
        PerAppDomainProgress = Progress.State.Completed;
        InitializedPerAppDomain = true;
        Initialized = 1;
        InitializeUninitializer(self);
    }

    // DefaultDomain::Initialize: runs the do-nothing callback in the default domain (the only one
    // here) and marks it entered, so DefaultDomainUninitialize owes its uninitialize.
    internal static unsafe void DefaultDomainInitialize()
    {
        KeepAliveCallback(null);
        DefaultDomainEntered = true;
    }

    // DefaultDomain::Uninitialize.
    internal static unsafe void DefaultDomainUninitialize()
    {
        if (NeedsUninitialization())
        {
            UninitializeDefaultDomain(null);
        }
    }

    // Whether the module has per-process initializers (InitializeGlobalByteArray) / native ones
    // (none).
    internal static bool HasPerProcessInitializers() => true;

    internal static bool HasNativeInitializers() => false;

    internal static unsafe int _atexit_m(delegate*<void> func) => AddExitCallback(ProcessExitCallbacks, func);

    internal static unsafe int _atexit_m_appdomain(delegate*<void> func) => AddExitCallback(AppDomainExitCallbacks, func);

    internal static void _exit_callback() => RunExitCallbacks(ProcessExitCallbacks);

    internal static void _app_exit_callback() => RunExitCallbacks(AppDomainExitCallbacks);

    private static unsafe int AddExitCallback(List<System.IntPtr> callbacks, delegate*<void> func)
    {
        lock (callbacks)
        {
            callbacks.Add((System.IntPtr)func);
        }
        return 0;
    }

    // Last registered first; each is taken off before it runs, so it runs once, and one a callback
    // registers runs too.
    private static unsafe void RunExitCallbacks(List<System.IntPtr> callbacks)
    {
        while (true)
        {
            System.IntPtr func;
            lock (callbacks)
            {
                if (callbacks.Count == 0)
                {
                    return;
                }
                func = callbacks[callbacks.Count - 1];
                callbacks.RemoveAt(callbacks.Count - 1);
            }
            ((delegate*<void>)func)();
        }
    }

    // The CRT's exit work without ending the process: the module registers no native atexit
    // functions, so what is left is flushing every C stream.
    internal static unsafe void _cexit()
    {
        fflush(null);
    }

    // The global lock object behind a GC handle; GlobalLockHandle holds the handle's value.
    internal static unsafe void AllocGlobalLockHandle(object value)
    {
        GlobalLockHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal static unsafe object GlobalLockObject()
    {
        return GlobalLockHandle == null ? null : GCHandle.FromIntPtr(new System.IntPtr(GlobalLockHandle)).Target;
    }

    internal static unsafe void FreeGlobalLockHandle()
    {
        GCHandle.FromIntPtr(new System.IntPtr(GlobalLockHandle)).Free();
        GlobalLockHandle = null;
    }
}
