// Placeholders of issue 7 (string stream buffer): replaced when that issue lands.
internal partial class Module1
{
    internal static unsafe void elk(std.bu* c) => throw new System.NotImplementedException("issue 7");
    internal static unsafe sbyte* ema(std.bu* c) => throw new System.NotImplementedException("issue 7");
    internal static unsafe sbyte* els(std.bu* c) => throw new System.NotImplementedException("issue 7");
    internal static unsafe sbyte* elo(std.bu* c) => throw new System.NotImplementedException("issue 7");
    internal static unsafe sbyte* elv(std.bu* c) => throw new System.NotImplementedException("issue 7");
    internal static unsafe void elp(std.bu* c, sbyte* _First, sbyte* _Next, sbyte* _Last) => throw new System.NotImplementedException("issue 7");
    internal static unsafe void elm(std.bu* c, sbyte* _First, sbyte* _Last) => throw new System.NotImplementedException("issue 7");
    internal static unsafe void elq(std.bu* c, int _Off) => throw new System.NotImplementedException("issue 7");
}
