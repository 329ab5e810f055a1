// Placeholders of issue 10 (C++/CLI module runtime): replaced when that issue lands.
internal partial class Module1
{
    internal static int axw, axm, ayh, aza;
    internal static bool axr, aye, ayf, ayg, ayp;
    internal static CrtImplementationDetails.Progress.State axz, axu, ayc, axp;
    internal static unsafe std._Fac_node* ayv;
    internal static unsafe void* ayz;
    internal static __enative_startup_state __native_startup_state;
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    internal static unsafe void eiy(CrtImplementationDetails.LanguageSupport* self) => throw new System.NotImplementedException("issue 10");
    internal static void eik() => throw new System.NotImplementedException("issue 10");
    internal static void ejb() => throw new System.NotImplementedException("issue 10");
    internal static bool eig() => throw new System.NotImplementedException("issue 10");
    internal static bool eih() => throw new System.NotImplementedException("issue 10");
    internal static unsafe int _atexit_m(delegate*<void> func) => throw new System.NotImplementedException("issue 10");
    internal static unsafe int _atexit_m_appdomain(delegate*<void> func) => throw new System.NotImplementedException("issue 10");
    internal static void _exit_callback() => throw new System.NotImplementedException("issue 10");
    internal static void _app_exit_callback() => throw new System.NotImplementedException("issue 10");
    internal static void _cexit() => throw new System.NotImplementedException("issue 10");
    internal static void cgp() => throw new System.NotImplementedException("issue 10");
    internal static void ejw(object value) => throw new System.NotImplementedException("issue 10");
    internal static object ejx() => throw new System.NotImplementedException("issue 10");
    internal static void ejy() => throw new System.NotImplementedException("issue 10");
    internal static unsafe void ejn(std._Fac_node* c) => throw new System.NotImplementedException("issue 10");
    internal static void elw(int _Kind) => throw new System.NotImplementedException("issue 10");
    internal static void elx(int _Kind) => throw new System.NotImplementedException("issue 10");
    internal static unsafe void elc(std.exception* c) => throw new System.NotImplementedException("issue 10");
    internal static void elh(int _Ptr) => throw new System.NotImplementedException("issue 10");
    internal static unsafe void __ExceptionPtrCopy(void* _Dest, void* _Src) => throw new System.NotImplementedException("issue 10");
}
