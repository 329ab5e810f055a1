// Placeholders of issue 5 (dialog records): replaced when that issue lands.
internal partial class Module1
{
    internal static unsafe void cpe(DemandResult* _Dest, DemandResult* _Src) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void cps(DemandResult* c) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void cpp(NpcInfo* _Dest, NpcInfo* _Src) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void cpq(NpcInfo* c) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void dfr(Dialog* c) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void did(std.ne* c, uint _Count) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void dih(std.ng* c, uint _Count) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void dnh(std.nt* _Alval, int _Pdest, int _Src) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void dnx(int _Pdest, DialogAnswer* _Src) => throw new System.NotImplementedException("issue 5");
    internal static unsafe NpcInfo* dbf(NpcInfo* _First, NpcInfo* _Last, NpcInfo* _Dest, std._Nonscalar_ptr_iterator_tag tag) => throw new System.NotImplementedException("issue 5");
    internal static unsafe NpcInfo* det(NpcInfo* _First, NpcInfo* _Last, NpcInfo* _Dest, std.nz* _Al, int _Valtype, std._Nonscalar_ptr_iterator_tag tag) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void dbl(DialogAnswer* _First, DialogAnswer* _Last, std.nt* _Al, std._Nonscalar_ptr_iterator_tag tag) => throw new System.NotImplementedException("issue 5");
    internal static unsafe std.bh* deh(std.ap _First, std.ap _Last, std.bh* _Dest, std.bp* _Al, std._Nonscalar_ptr_iterator_tag tag) => throw new System.NotImplementedException("issue 5");
    internal static unsafe std.bh* dei(std.bh* _First, std.bh* _Last, std.bh* _Dest, std.bp* _Al, std._Nonscalar_ptr_iterator_tag tag) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void* ddl(std.pe* c, std.ob* _Val) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void* ddn(std.pe* c, std.oc* _Val) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void dcl(std.nl* c, std.pc* result, std.mr _Where, void* _Newnode) => throw new System.NotImplementedException("issue 5");
    internal static unsafe std.pg* dct(std.pg* c) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void dft(std.oc* _Dest, std.ob* _Src) => throw new System.NotImplementedException("issue 5");
    internal static unsafe void dfl(std.oc* _Dest, std.oc* _Src) => throw new System.NotImplementedException("issue 5");
}
