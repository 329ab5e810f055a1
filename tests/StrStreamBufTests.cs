/*
 * Drives the module's strstreambuf through its init, underflow and pbackfail entry points on
 * blocks from Native.Alloc. Over builds one buffer from a text, a count, a put pointer and a mode.
 * B views that buffer as its base streambuf so the get and put pointer helpers can read and move
 * it. Each test checks which pointers Init chose and how the two entry points behave at the edges
 * of those ranges.
 */
using Xunit;
using static Native;

// strstreambuf (StrStreamBufInit, StrStreamBufUnderflow, StrStreamBufPbackfail): 84 bytes, mode at
// +72, end at +68.
public unsafe class StrStreamBufTests
{
    static std.strstreambuf* Over(sbyte* text, long count, sbyte* put, int mode)
    {
        var c = (std.strstreambuf*)Alloc(84);
        Module1.StrStreamBufInit(c, count, text, put, mode);
        return c;
    }

    static std.streambuf* B(std.strstreambuf* c) => (std.streambuf*)c;

    [Fact]
    public void ReadsAByteAndPutsItBack()
    {
        sbyte* text = Text("abc");
        var c = Over(text, 0, null, 0);
        Assert.Equal(-1, Module1.StrStreamBufPbackfail(c, 'a')); // nothing read yet
        Assert.Equal('a', Module1.StrStreamBufUnderflow(c));
        Module1.gbump(B(c), 1);
        // After one byte is consumed, putting back the same byte steps gptr back to the start of
        // the text.
        Assert.Equal('a', Module1.StrStreamBufPbackfail(c, 'a'));
        Assert.True(Module1.gptr(B(c)) == text);

        Module1.gbump(B(c), 1);
        Assert.Equal(0, Module1.StrStreamBufPbackfail(c, -1));
        // The expected xbc shows that the -1 put-back stepped gptr back to text. This bump returns
        // it to text+1, so 'x' lands on byte 0.
        Module1.gbump(B(c), 1);
        // Mode bit 2 clear: a different byte overwrites.
        Assert.Equal('x', Module1.StrStreamBufPbackfail(c, 'x'));
        Assert.Equal("xbc", Str(text));
    }

    [Fact]
    public void ConstantModeRefusesADifferentByte()
    {
        sbyte* text = Text("abc");
        // Mode 2 makes the text constant: only the byte already there can be put back, and gptr
        // stays where it was on refusal.
        var c = Over(text, 0, null, 2);
        Module1.gbump(B(c), 1);
        Assert.Equal(-1, Module1.StrStreamBufPbackfail(c, 'x'));
        Assert.True(Module1.gptr(B(c)) == text + 1);
        Assert.Equal('a', Module1.StrStreamBufPbackfail(c, 'a'));
        Assert.Equal("abc", Str(text));
    }

    [Fact]
    public void CountZeroIsTheTextLengthAndNegativeIsTheMaximum()
    {
        sbyte* text = Text("abc");
        // A count of 0 takes the length of the NUL-terminated text, here 3, so egptr is text+3.
        Assert.True(Module1.egptr(B(Over(text, 0, null, 0))) == text + 3);
        var c = Over(text, -5, null, 0);
        // A negative count gives a range of 2147483647 bytes. With no put pointer, pptr stays
        // null.
        Assert.Equal(2147483647u, (uint)(Module1.egptr(B(c)) - Module1.eback(B(c))));
        Assert.True(Module1.pptr(B(c)) == null);
    }

    [Fact]
    public void PutPointerSplitsTheRangeAndIsClampedIntoIt()
    {
        sbyte* text = Text("0123456789");
        // A put pointer at text+4 ends the get area there and starts the put area. The put area
        // runs to text+10, which is stored at +68.
        var c = Over(text, 10, text + 4, 0);
        Assert.True(Module1.egptr(B(c)) == text + 4);
        Assert.True(Module1.pptr(B(c)) == text + 4);
        Assert.True(*(sbyte**)((byte*)c + 68) == text + 10);

        // An out-of-range put pointer is clamped. text+20 becomes the end, text+10. text-3 becomes
        // the start, which also leaves an empty get area.
        Assert.True(Module1.pptr(B(Over(text, 10, text + 20, 0))) == text + 10);
        c = Over(text, 10, text - 3, 0);
        Assert.True(Module1.pptr(B(c)) == text);
        Assert.True(Module1.egptr(B(c)) == text);
    }

    [Fact]
    public void DynamicBufferAddsModeBit4AndKeepsTheLargerSize()
    {
        // With no text, mode 1 becomes 5 and the size at +60 is raised to 32. A larger request
        // such as 100 is kept.
        var c = Over(null, 10, null, 1);
        Assert.Equal(5, *(int*)((byte*)c + 72));
        Assert.Equal(32, *(int*)((byte*)c + 60));
        Assert.Equal(-1, Module1.StrStreamBufUnderflow(c)); // no buffer yet
        Assert.Equal(100, *(int*)((byte*)Over(null, 100, null, 0) + 60));
    }

    [Fact]
    public void UnderflowExtendsToTheWrittenEndThenEndsWithMinusOne()
    {
        sbyte* text = Text("0123456789");
        var c = Over(text, 10, text + 4, 0);
        // At the end of the get area, underflow moves egptr out to text+10 and returns the next
        // byte, '4'.
        Module1.gbump(B(c), 4);
        Assert.Equal('4', Module1.StrStreamBufUnderflow(c));
        Assert.True(Module1.egptr(B(c)) == text + 10);
        Module1.gbump(B(c), 6);
        Assert.Equal(-1, Module1.StrStreamBufUnderflow(c));

        // With no put area, the get area ends at the text length, so reading past "abc" returns
        // -1.
        c = Over(Text("abc"), 0, null, 0);
        Module1.gbump(B(c), 3);
        Assert.Equal(-1, Module1.StrStreamBufUnderflow(c));
    }
}
