/*
 * Pins the C-string helpers of DialogEditor.Module1 (as M) and Module1 on unmanaged NUL-terminated
 * buffers, which Text builds from a literal (a second argument gives the buffer more room) and Str
 * reads back. Each check edits, searches, compares, copies, parses, converts or normalizes in
 * place and then reads the buffer, so the helpers are held to their in-memory result and not only
 * to their return value.
 */
using Xunit;
using static Native;
using M = DialogEditor.Module1;

public unsafe class CStringTests
{
    [Fact]
    public void EditingInPlace()
    {
        // Blanks, tabs, CR and LF are cut from both ends; an all-blank input comes back empty, not
        // null.
        Assert.Equal("a b", Str(M.Trim(Text(" \t a b \r\n"))));
        Assert.Equal("", Str(M.Trim(Text("   "))));
        sbyte* s = Text("prefix:rest");
        M.RemovePrefix(s, 7);
        Assert.Equal("rest", Str(s));
        s = Text("world", 32);
        M.InsertPrefix(s, Text("hello "));
        Assert.Equal("hello world", Str(s));
        // Each closed {…} pair goes, and an opening brace with no closer takes the rest of the
        // string with it.
        s = Text("a{x}{y}b{open");
        M.RemoveEnclosed(s, (sbyte)'{', (sbyte)'}');
        Assert.Equal("ab", Str(s));
        // Every occurrence goes, not just the first; an empty word leaves the text as it was.
        s = Text("xxabyyabab");
        M.RemoveWord(s, Text("ab"));
        Assert.Equal("xxyy", Str(s));
        M.RemoveWord(s, Text(""));
        Assert.Equal("xxyy", Str(s));
        s = Text("a--b-");
        M.RemoveChar(s, (sbyte)'-');
        Assert.Equal("ab", Str(s));
        sbyte* to = Text("", 16);
        // The flag decides whether the stop character itself is copied: true gives "key=", false
        // "key".
        M.CopyUntil(to, Text("key=value"), (sbyte)'=', true);
        Assert.Equal("key=", Str(to));
        M.CopyUntil(to, Text("key=value"), (sbyte)'=', false);
        Assert.Equal("key", Str(to));
        s = Text("abc");
        M.RemoveFirstChar(s);
        Assert.Equal("bc", Str(s));
        s = Text("a.b.c");
        M.ReplaceChar(s, (sbyte)'.', (sbyte)'/');
        Assert.Equal("a/b/c", Str(s));
        // Each CR LF pair becomes one '|', so the string gets shorter by one byte per pair.
        s = Text("a\r\nb\r\n");
        M.ReplacePair(s, (sbyte)'\r', (sbyte)'\n', (sbyte)'|');
        Assert.Equal("a|b|", Str(s));
        s = Text("abc");
        // Each byte is raised by the given amount: 'a'+1 is 'b'.
        M.ShiftChars(s, 1);
        Assert.Equal("bcd", Str(s));
        s = Text("MiXeD 1");
        M.ToLowerAscii(s);
        Assert.Equal("mixed 1", Str(s));
        M.ToUpperAscii(s);
        Assert.Equal("MIXED 1", Str(s));
    }

    [Fact]
    public void FindingText()
    {
        sbyte* s = Text("one two two");
        Assert.Equal(4, (int)(M.FindSubstring(s, Text("two")) - s));
        Assert.Equal(4, (int)(M.FindText(s, Text("two")) - s));
        Assert.True(M.strstr(s, Text("three")) == null);
    }

    [Fact]
    public void Comparing()
    {
        Assert.True(M.StringEquals(Text("abc"), Text("abc")));
        Assert.False(M.StringEquals(Text("abc"), Text("abcd")));
        Assert.False(M.StringEquals(Text("abcd"), Text("abc")));
        Assert.True(M.StringEqualsIgnoreCase(Text("AbC"), Text("aBc")));
        // '[' (0x5B) and '{' (0x7B) differ by 0x20 like a case pair, yet must not match: only
        // letters fold.
        Assert.False(M.StringEqualsIgnoreCase(Text("[b"), Text("{b")));
        Assert.True(M.StringEqualsN(Text("abcX"), Text("abcY"), 3));
        Assert.False(M.StringEqualsN(Text("abcX"), Text("abcY"), 4));
        // With n = 3 the NUL after "ab" meets 'c', so a shorter string never equals a longer one.
        Assert.False(M.StringEqualsN(Text("ab"), Text("abc"), 3));
        Assert.True(M.StringEqualsNIgnoreCase(Text("ABcX"), Text("abCY"), 3));
        Assert.Equal(5u, M.StringLength(Text("hello")));
        Assert.Equal(0u, M.StringLength(Text("")));
    }

    [Fact]
    public void BoundedCopies()
    {
        // 8192 bytes, so the buffer can stand in for every CharArray size cast below.
        sbyte* buffer = Text("", 8192);
        Module1.CopyToBuffer((NativeArrays.CharArray4096*)buffer, Text("ini"));
        Assert.Equal("ini", Str(buffer));
        Module1.AppendToBuffer((NativeArrays.CharArray4096*)buffer, Text("+more"));
        Assert.Equal("ini+more", Str(buffer));
        Module1.AppendToBuffer((NativeArrays.CharArray8192*)buffer, Text("!"));
        Assert.Equal("ini+more!", Str(buffer));
        M.CopyToFixedString((NativeArrays.CharArray8192*)buffer, Text("fixed"));
        Assert.Equal("fixed", Str(buffer));
        Module1.CopyToBuffer((NativeArrays.CharArray2048*)buffer, Text("name"));
        Assert.Equal("name", Str(buffer));
        // 127 characters and the NUL exactly fill 128 bytes.
        Module1.CopyToBuffer((NativeArrays.CharArray128*)buffer, Text(new string('x', 127)));
        Assert.Equal(127, Str(buffer).Length);
        // A source that does not fit leaves the buffer empty instead of overrunning it.
        buffer[40] = 7;
        Module1.CopyToBuffer((NativeArrays.CharArray32*)buffer, Text(new string('y', 40)));
        Assert.Equal("", Str(buffer));
        Assert.Equal(7, buffer[40]);
        Module1.CopyToBuffer((NativeArrays.CharArray32*)buffer, Text(new string('y', 20)));
        // 20 held plus 4080 appended is 4100, past 4095 characters, so the append empties the
        // whole buffer, not only the part it would add.
        Module1.AppendToBuffer((NativeArrays.CharArray4096*)buffer, Text(new string('z', 4080)));
        Assert.Equal("", Str(buffer));
    }

    [Fact]
    public void ParsingNumbers()
    {
        // The test holds that " 42" passes while "  -12", with two blanks before the sign, fails.
        Assert.True(M.IsInteger(Text("  -12")) == false);
        Assert.True(M.IsInteger(Text("-12")));
        Assert.True(M.IsInteger(Text(" 42")));
        Assert.False(M.IsInteger(Text("-")));
        Assert.False(M.IsInteger(Text("")));
        Assert.False(M.IsInteger(Text("4x")));
        Assert.Equal(-42, M.ParseInt(Text("-42")));
        Assert.Equal(255, M.ParseInt(Text("0xff")));
        Assert.Equal(0, M.ParseInt(Text("")));
        Assert.Equal(-5000000000L, M.ParseInt64(Text("-5000000000")));
        // 0x100000000 is 2^32, yet the 64-bit parse gives 0x7fffffff for it, while the decimal
        // -5000000000 comes through whole.
        Assert.Equal(0x7fffffffL, M.ParseInt64(Text("0x100000000")));
        // 4000000000 lies above int's maximum but fits in uint.
        Assert.Equal(4000000000u, M.ParseUInt(Text("4000000000")));
        Assert.Equal(0xABCDu, M.ParseUInt(Text("0XAbCd")));
    }

    [Fact]
    public void Utf8()
    {
        uint length;
        // "é" is C3 A9 in UTF-8: two bytes for U+00E9.
        Assert.Equal(0xE9u, M.DecodeUtf8(Text("é"), &length));
        Assert.Equal(2u, length);
        Assert.Equal(0x1F600u, M.DecodeUtf8(Text("\U0001F600"), &length));
        Assert.Equal(4u, length);
        // Overlong, truncated and beyond-U+10FFFF sequences are one invalid byte each.
        foreach (byte[] bad in new[] { new byte[] { 0xC0, 0xAF, 0 }, new byte[] { 0xE0, 0x80, 0x80, 0 }, new byte[] { 0xE2, 0x82, 0 }, new byte[] { 0xF4, 0x90, 0x80, 0x80, 0 } })
        {
            fixed (byte* p = bad)
            {
                Assert.Equal(0xFFFDu, M.DecodeUtf8((sbyte*)p, &length));
                Assert.Equal(1u, length);
            }
        }
        sbyte* buf = Text("", 8);
        // U+20AC takes three bytes (E2 82 AC); 0x110000, beyond Unicode, is written as U+FFFD,
        // also three bytes.
        Assert.Equal(3u, M.EncodeUtf8(0x20AC, buf));
        Assert.Equal("€", Str(buf));
        Assert.Equal(3u, M.EncodeUtf8(0x110000, buf));
        Assert.Equal("\uFFFD", Str(buf));
        // Code points, not bytes: "żółw" is 7 bytes but 4 characters.
        Assert.Equal(4u, M.Utf8Length(Text("żółw")));
        // U+FFFD itself counts as invalid, U+10FFFF as the last valid one.
        Assert.False(M.IsValidCodePoint(0xFFFD));
        Assert.False(M.IsValidCodePoint(0x110000));
        Assert.True(M.IsValidCodePoint(0x10FFFF));
    }

    [Fact]
    public void Paths()
    {
        sbyte* name = Text("  Data\\Art\\Critters.LST ");
        // The returned 21 is the length after trimming: "Data\Art\Critters.LST" is 4+1+3+1+12
        // characters, lowercased and with forward slashes.
        Assert.Equal(21u, M.NormalizePath(name));
        Assert.Equal("data/art/critters.lst", Str(name));
        Assert.Equal(0u, M.NormalizePath(Text("  ")));
        Assert.Equal("a\\b\\c", Str(Module1.FixPathSlashes(Text("a/b/c"))));
    }

    [Fact]
    public void Calendar()
    {
        // 2000 is a leap year (divisible by 400), 1900 is not (by 100 only), and month 13 falls
        // through to 30 days.
        Assert.Equal(31u, M.DaysInMonth(2023, 1));
        Assert.Equal(30u, M.DaysInMonth(2023, 4));
        Assert.Equal(29u, M.DaysInMonth(2000, 2));
        Assert.Equal(28u, M.DaysInMonth(1900, 2));
        Assert.Equal(29u, M.DaysInMonth(2024, 2));
        Assert.Equal(30u, M.DaysInMonth(2023, 13));
        uint ko = 0, dead = 0;
        // The test pins these output pairs: (2,2) gives 86 and 0, (3,4) gives 86 and 110, and
        // (3,99) a second output of 102.
        Module1.Deprecated_CondExtToAnim2(2, 2, &ko, &dead);
        Assert.Equal((86u, 0u), (ko, dead));
        Module1.Deprecated_CondExtToAnim2(3, 4, &ko, &dead);
        Assert.Equal((86u, 110u), (ko, dead));
        Module1.Deprecated_CondExtToAnim2(3, 99, &ko, &dead);
        Assert.Equal(102u, dead);
    }
}
