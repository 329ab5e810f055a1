/*
 * Exercises the module's startup and shutdown state and a few of its native helpers through its
 * statics. Reset returns the shared statics to a module that has never started, and Start runs one
 * construct, initialize and destruct cycle of the language support object. Tests that depend on
 * startup call Reset first, because Module1's statics and the Ran list outlive each test. The
 * lock, facet, exception and GUID tests work on zeroed native memory from Native.Alloc.
 */
using System.Collections.Generic;
using CrtImplementationDetails;
using Xunit;
using static Native;

public unsafe class ModuleRuntimeTests
{
    /// <summary>
    /// Static, so it keeps entries across tests; the callback test clears it before registering the
    /// callbacks whose order it checks.
    /// </summary>
    private static readonly List<int> Ran = new List<int>();

    private static void First() => Ran.Add(1);

    private static void Second() => Ran.Add(2);

    // A module never started, outside DllMain.
    private static void Reset()
    {
        Module1.ClearInitializedFlag();
        Module1.ClearUninitializedFlag();
        Module1.InitializedPerProcess = Module1.DefaultDomainEntered = Module1.InitializedNative = Module1.NativeStartedHere = false;
        Module1.LoadCount = 0;
        Module1.__native_startup_state = __enative_startup_state.__uninitialized;
        // AFailingStageEndsInModuleLoadExceptionWithItsMessage sets this to 1 so the native stage
        // fails, then puts uint.MaxValue back.
        Module1.__native_dllmain_reason = uint.MaxValue;
        Module1.ProcessExitCallbacks.Clear();
        Module1.AppDomainExitCallbacks.Clear();
    }

    private static void Start()
    {
        // The support object lives on this stack frame. Construction must come before
        // initialization.
        LanguageSupport support;
        Module1.ConstructLanguageSupport(&support);
        try
        {
            Module1.InitializeLanguageSupport(&support);
            // After a successful start, the support object's root string is expected to hold the
            // unload-registration message.
            Assert.Equal("The C++ module failed to load during registration for the unload events.\n", Module1.GcRootValue((GcRootString*)&support));
        }
        finally
        {
            // This runs in finally, so a start that throws still tears down the support object.
            // The failure test relies on this when it finds LoadCount back at 0.
            Module1.DestructLanguageSupport(&support);
        }
    }

    // In a domain of its own the module's statics are new: its first use starts it.
    [Fact]
    public void FirstUseStartsTheModule()
    {
        // The new domain's base is the test assembly's folder so that it can load this type to run
        // ReportStarted.
        var setup = new System.AppDomainSetup { ApplicationBase = System.IO.Path.GetDirectoryName(typeof(ModuleRuntimeTests).Assembly.Location) };
        System.AppDomain domain = System.AppDomain.CreateDomain("module", null, setup);
        try
        {
            // DoCallBack runs ReportStarted inside the new domain, where the module's statics are
            // separate. The result comes back through SetData and GetData instead of a shared
            // field.
            domain.DoCallBack(ReportStarted);
            Assert.Equal(true, domain.GetData("started"));
        }
        finally
        {
            // Unloading in finally keeps the domain from outliving a failed assertion.
            System.AppDomain.Unload(domain);
        }
    }

    private static void ReportStarted()
    {
        // The module counts as started only when the flag is set and exactly one process exit
        // callback and one domain exit callback are registered.
        bool started = Module1.Initialized == 1 && Module1.ProcessExitCallbacks.Count == 1 && Module1.AppDomainExitCallbacks.Count == 1;
        System.AppDomain.CurrentDomain.SetData("started", started);
    }

    [Fact]
    public void StartUpRunsTheInitializersOnceAndRegistersTheUninitializer()
    {
        Reset();
        // Starting twice must run the initializers only once, while LoadCount counts both loads
        // and reaches 2.
        Start();
        Start();
        // InitializeGlobalByteArray ran once: one DestroyGlobalByteArray to run at exit.
        Assert.Equal(new[] { (System.IntPtr)(delegate*<void>)&Module1.DestroyGlobalByteArray }, Module1.ProcessExitCallbacks);
        Assert.Equal(Progress.State.Completed, Module1.PerProcessProgress);
        Assert.False(Module1.NeedsInitialization());
        Assert.Equal(2, Module1.LoadCount);
    }

    [Fact]
    public void AFailingStageEndsInModuleLoadExceptionWithItsMessage()
    {
        Reset();
        Module1.__native_dllmain_reason = 1;
        ModuleLoadException e = Assert.Throws<ModuleLoadException>(() => Start());
        Module1.__native_dllmain_reason = uint.MaxValue;
        Assert.Equal("The C++ module failed to load during native initialization.\n", e.Message);
        Assert.IsType<System.InvalidOperationException>(e.InnerException);
        // Cleanup gave back the load count.
        Assert.Equal(0, Module1.LoadCount);
    }

    [Fact]
    public void UnloadRunsTheExitCallbacksLastFirstOnce()
    {
        Reset();
        Start();
        Ran.Clear();
        // First is registered before Second, so the expected run order is Second and then First.
        Module1._atexit_m_appdomain(&First);
        Module1._atexit_m_appdomain(&Second);
        // Both unload paths are called, yet Ran holds each callback once, so a list that has
        // already run is not run again.
        Module1.DomainUnload(null, null);
        Module1.RunAppExitCallback();
        Assert.Equal(new[] { 2, 1 }, Ran);
        // The last load gone, the default domain ran the per-process list (DestroyGlobalByteArray)
        // and reset.
        Assert.Empty(Module1.ProcessExitCallbacks);
        Assert.Equal(__enative_startup_state.__uninitialized, Module1.__native_startup_state);
    }

    [Fact]
    public void TheGlobalLockCanBeEnteredOnlyWhileAllocated()
    {
        // Before any allocation, entering fails. Two allocations followed by one free still leave
        // the lock usable. The second free makes entering fail again and clears the handle.
        Assert.False(Module1.TryEnterGlobalLock());
        Assert.True(Module1.AllocateGlobalLock());
        Assert.True(Module1.AllocateGlobalLock());
        Module1.FreeGlobalLock();
        Assert.True(Module1.TryEnterGlobalLock());
        Assert.True(Module1.TryExitGlobalLock());
        Module1.FreeGlobalLock();
        Assert.False(Module1.TryEnterGlobalLock());
        Assert.Null(Module1.GetGlobalLockHandle());
    }

    [Fact]
    public void FacTidyReleasesTheRegisteredFacets()
    {
        byte* kept = Alloc(8);
        *(uint*)(kept + 4) = 2;
        byte* permanent = Alloc(8);
        *(uint*)(permanent + 4) = uint.MaxValue;
        Module1.FacetRegister((std.locale.facet*)kept);
        Module1.FacetRegister((std.locale.facet*)permanent);
        Module1.FacTidy();
        Assert.True(Module1.FacetList == null);
        Assert.Equal(1u, *(uint*)(kept + 4));
        Assert.Equal(uint.MaxValue, *(uint*)(permanent + 4));
        // A locale copy shares the _Locimp and takes a reference on it.
        byte* locale = Alloc(4);
        *(int*)locale = (int)kept;
        byte* copy = Alloc(4);
        Module1.ConstructLocale((std.locale*)copy, (std.locale*)locale);
        Assert.Equal((int)kept, *(int*)copy);
        Assert.Equal(2u, *(uint*)(kept + 4));
    }

    [Fact]
    public void ExceptionsFreeTheirOwnMessageAndExceptionPtrsShareTheirRecord()
    {
        byte* e = Alloc(12);
        *(sbyte**)(e + 4) = Text("bad");
        // The message pointer sits at +4 and the flag at +8. With the flag set, destruction frees
        // the message and zeroes both fields.
        e[8] = 1;
        Module1.DestroyRuntimeError((std.runtime_error*)e);
        Assert.Equal(0, *(int*)(e + 4));
        Assert.Equal(0, e[8]);
        byte* count = Alloc(12);
        *(int*)(count + 4) = 1;
        byte* source = Alloc(8);
        *(int*)source = 77;
        *(byte**)(source + 4) = count;
        byte* target = Alloc(8);
        DialogEditor.Module1.CopyExceptionPtr((std._Exception_ptr*)target, (std._Exception_ptr*)source);
        Assert.Equal(77, *(int*)target);
        Assert.Equal((int)count, *(int*)(target + 4));
        Assert.Equal(2, *(int*)(count + 4));
    }

    [Fact]
    public void AGuidsBytesComeOutInOrder()
    {
        byte* g = Alloc(16);
        var bytes = new byte[16];
        for (int i = 0; i < 16; i++)
        {
            // Multiplying i by 17 gives 16 different bytes, 0 to 255, so any reordering by
            // FromGuid would show in the comparison.
            g[i] = bytes[i] = (byte)(i * 17);
        }
        Assert.Equal(bytes, Module1.FromGuid((_GUID*)g).ToByteArray());
    }
}
