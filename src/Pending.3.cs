// Placeholders of issue 3 (narrow and wide strings): replaced when that issue lands.
internal partial class Module1
{
    internal static unsafe std.bh* bon(std.bh* c, sbyte* _Ptr, uint _Count) => throw new System.NotImplementedException("issue 3");
    internal static unsafe std.bh* bon(std.bh* c, std.bh* _Right, uint _Roff, uint _Count) => throw new System.NotImplementedException("issue 3");
    internal static unsafe std.bh* bor(std.bh* c, sbyte* _Ptr, uint _Count) => throw new System.NotImplementedException("issue 3");
    internal static unsafe std.bh* bor(std.bh* c, std.bh* _Right, uint _Roff, uint _Count) => throw new System.NotImplementedException("issue 3");
    internal static unsafe int bof(std.bh* c, uint _Off, uint _N0, sbyte* _Ptr, uint _Count) => throw new System.NotImplementedException("issue 3");
    internal static unsafe std.tq* dzs(std.tq* c, std.tq* _Right, uint _Roff, uint _Count) => throw new System.NotImplementedException("issue 3");
    internal static unsafe void bnu(std.cb* _Alval, std.bk* _Pdest, std.bk* _Src) => throw new System.NotImplementedException("issue 3");
    internal static unsafe std.dd* bnz(std.dd* c, sbyte** _Val1, int* _Val2) => throw new System.NotImplementedException("issue 3");
}
