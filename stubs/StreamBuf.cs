// MSVC standard library: the members of std::basic_streambuf<char> the module was linked with
// (constructor, eback, gptr, egptr, pptr, setg, setp, gbump), replacing MSVC's own.
// Layout in +0..+59: +0 the vtable pointer (left null, no virtual is called here), +4 get first,
// +8 get next, +12 get end, +16 put first, +20 put next, +24 put end; the rest stays zero.
internal partial class Module1
{
    internal static unsafe void ConstructStreamBuf(std.streambuf* c)
    {
        for (int i = 0; i < 60; i += 4)
        {
            *(int*)((byte*)c + i) = 0;
        }
    }

    internal static unsafe sbyte* eback(std.streambuf* c) => *(sbyte**)((byte*)c + 4);

    internal static unsafe sbyte* gptr(std.streambuf* c) => *(sbyte**)((byte*)c + 8);

    internal static unsafe sbyte* egptr(std.streambuf* c) => *(sbyte**)((byte*)c + 12);

    internal static unsafe sbyte* pptr(std.streambuf* c) => *(sbyte**)((byte*)c + 20);

    internal static unsafe void setg(std.streambuf* c, sbyte* _First, sbyte* _Next, sbyte* _Last)
    {
        *(sbyte**)((byte*)c + 4) = _First;
        *(sbyte**)((byte*)c + 8) = _Next;
        *(sbyte**)((byte*)c + 12) = _Last;
    }

    internal static unsafe void setp(std.streambuf* c, sbyte* _First, sbyte* _Last)
    {
        *(sbyte**)((byte*)c + 16) = _First;
        *(sbyte**)((byte*)c + 20) = _First;
        *(sbyte**)((byte*)c + 24) = _Last;
    }

    internal static unsafe void gbump(std.streambuf* c, int _Off)
    {
        *(sbyte**)((byte*)c + 8) += _Off;
    }
}
