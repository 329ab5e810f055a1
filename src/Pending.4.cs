// Placeholders of issue 4 (trees and containers): replaced when that issue lands.
internal partial class Module1
{
    internal static unsafe std.fp* bsr(std.fn* c, std.fp* d, std.bh* _Keyval) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.fx* buc(std.fn* c, std.fx* d, std.fs._Node* _Newnode, bool _Leftish) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.fs._Node* buk(std.fq* c, std.bh* _Val) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.fs._Node* bum(std.fq* c, a.ei* _Val) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.fv* btu(std.fv* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.fv* buj(std.fv* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void* bxb(std.gk* c, uint* _Keyval) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void* bxh(std.gk* c, uint* _Keyval) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.gv* bxv(std.gv* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.he* cbx(std.gk* c, std.he* d, void* _Newnode, bool _Leftish) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void* def(std.gt* c, std.bj* _Val) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void bvx(std.gk* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void* ckn(std.lg* c, std.bh* _Keyval) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void* ckt(std.li* c, std.bh* _Keyval) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.lw* ckz(std.lw* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.lx* clb(std.lx* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void ciw(std.lg* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void cjb(std.li* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.NameMapConstIterator* ege(std.NameMapConstIterator* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe std.cs* bit(std.bd* c, std.cs* d, void* _Newnode, bool _Leftish) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void* ece(std.ca* c, std.hb* _Val) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void eed(std.my* c, uint _Count) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void dht(std.qo* c) => throw new System.NotImplementedException("issue 4");
    internal static unsafe void eea(std.we* c) => throw new System.NotImplementedException("issue 4");
}
