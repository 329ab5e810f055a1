/*
 * Tests the module's INI text parser and its profile readers. IniParser keeps a text pointer at +0
 * and a length at +4, and caches the last section found: its name at +8 and the position of its
 * body at +136. Lookups match section and key names regardless of case, and trim the blanks around
 * values. IniSetString edits the text in place, growing it and updating the length and the cache.
 * The GetPrivateProfile readers read a file by path.
 */
using System.IO;
using Xunit;
using static Native;

public unsafe class IniTests
{
    /// <summary>
    /// The sample has a key before any section, blanks around '=', trailing blanks, an empty value
    /// and a numeric key name.
    /// </summary>
    const string Sample = "top=7\r\n[a]\r\nx=1\r\nonly = 5\r\n[b]\r\nx = 42\r\nname = hello, world  \r\nempty = \r\n7=x\r\n";

    // An IniParser of 168 bytes over a copy of text.
    static IniParser* Parser(string text)
    {
        byte* c = Alloc(168);
        *(sbyte**)c = Text(text);
        *(int*)(c + 4) = System.Text.Encoding.UTF8.GetByteCount(text);
        return (IniParser*)c;
    }

    [Fact]
    public void KeyInSecondSectionReadsAsIntAndString()
    {
        IniParser* c = Parser(Sample);
        sbyte* buf = Text("", 64);
        Assert.Equal(42, Module1.IniGetInt(c, Text("b"), Text("x"), -1));
        // "A" and "X" find "a" and "x", so names match regardless of case.
        Assert.Equal(1, Module1.IniGetInt(c, Text("A"), Text("X"), -1));
        Assert.True(Module1.IniGetString(c, Text("b"), Text("name"), Text("d"), buf, 0));
        Assert.Equal("hello, world", Str(buf));
        // With ',' as the stop character, the value ends at the comma.
        Assert.True(Module1.IniGetString(c, Text("b"), Text("name"), Text("d"), buf, (sbyte)','));
        Assert.Equal("hello", Str(buf));
        // An empty value: the blanks before it are not trimmed again, and atoi stays on its line.
        Assert.True(Module1.IniGetString(c, Text("b"), Text("empty"), Text("d"), buf, 0));
        Assert.Equal("", Str(buf));
        Assert.Equal(0, Module1.IniGetInt(c, Text("b"), Text("empty"), -1));
        // Without a section only the keys before the first section count.
        Assert.Equal(7, Module1.IniGetInt(c, Text("top"), -1));
        // "x" exists only inside sections, so the sectionless lookup returns the default.
        Assert.Equal(-1, Module1.IniGetInt(c, Text("x"), -1));
    }

    [Fact]
    public void MissingKeyGivesDefaultAndFalse()
    {
        IniParser* c = Parser(Sample);
        sbyte* buf = Text("", 64);
        uint iter;
        Assert.Equal(9, Module1.IniGetInt(c, Text("b"), Text("none"), 9));
        Assert.False(Module1.IniGetString(c, Text("b"), Text("none"), Text("dflt"), buf, 0));
        Assert.Equal("dflt", Str(buf));
        // A key of another section, past the next section line, and a missing section.
        Assert.False(Module1.IniFindValue(c, Text("b"), Text("only"), &iter));
        Assert.False(Module1.IniFindValue(c, Text("c"), Text("x"), &iter));
        // IniFindValue refuses an empty or null key.
        Assert.False(Module1.IniFindValue(c, Text("a"), Text(""), &iter));
        Assert.False(Module1.IniFindValue(c, Text("a"), null, &iter));
    }

    [Fact]
    public void SectionIsCachedAndReusedAndUnloaded()
    {
        IniParser* c = Parser(Sample);
        uint iter;
        Assert.True(Module1.IniHasSection(c, Text("b")));
        // The section name is cached at +8, and its body position at +136 is the first line after
        // "[b]".
        Assert.Equal("b", Str((sbyte*)c + 8));
        Assert.Equal((uint)Sample.IndexOf("x = 42"), *(uint*)((byte*)c + 136));
        // IniFindValue takes the cached position for that name instead of looking the section up.
        *(uint*)((byte*)c + 136) = (uint)Sample.IndexOf("x=1");
        // With the cache pointing at section a's body, "only" is found under "b".
        Assert.True(Module1.IniFindValue(c, Text("b"), Text("only"), &iter));
        // IniHasSection looks up from the start, not from the cached position.
        Assert.True(Module1.IniHasSection(c, Text("a")));
        Assert.Equal((uint)Sample.IndexOf("x=1"), *(uint*)((byte*)c + 136));
        Assert.True(Module1.IniIsLoaded(c));
        Module1.IniUnload(c);
        Assert.False(Module1.IniIsLoaded(c));
        Assert.False(Module1.IniHasSection(c, Text("a")));
    }

    [Fact]
    public void SetReplacesOrAddsKeyOrSection()
    {
        IniParser* c = Parser("[a]\r\nx=1\r\n[b]\r\nx = 42 ");
        Module1.IniHasSection(c, Text("b"));
        Module1.IniSetString(c, Text("b"), Text("x"), Text("7"));
        // Replacing a value keeps the spacing around it and the trailing blank: "x = 42 " becomes
        // "x = 7 ".
        Assert.Equal("[a]\r\nx=1\r\n[b]\r\nx = 7 ", Str(Module1.IniText(c)));
        // An edit resets the cached position to 0.
        Assert.Equal(0u, *(uint*)((byte*)c + 136));
        Module1.IniSetString(c, Text("a"), Text("y"), Text("2"));
        Module1.IniSetString(c, Text("new"), Text("z"), Text("3"));
        Module1.IniSetString(c, Text("t"), Text("4"));
        // A new key goes straight after its section line ("y=2" before "x=1"). A new section is
        // appended after a line break is added to the unterminated last line. A sectionless key
        // goes at the very start.
        string expected = "t=4\r\n[a]\r\ny=2\r\nx=1\r\n[b]\r\nx = 7 \r\n[new]\r\nz=3\r\n";
        Assert.Equal(expected, Str(Module1.IniText(c)));
        // The length at +4 follows the grown text.
        Assert.Equal(expected.Length, *(int*)((byte*)c + 4));
        Assert.Equal(3, Module1.IniGetInt(c, Text("new"), Text("z"), -1));
    }

    [Fact]
    public void ProfileReadersReadTheFile()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "[One]\r\nn=1\r\n[Two]\r\nN = -3\r\ns = \"quoted\"  \r\n");
        sbyte* file = Text(path);
        sbyte* buf = Text("", 16);
        // Section and key match regardless of case, and -3 comes back as its unsigned bit pattern.
        Assert.Equal(unchecked((uint)-3), Module1.GetPrivateProfileInt(Text("two"), Text("n"), 5, file));
        Assert.Equal(5u, Module1.GetPrivateProfileInt(Text("two"), Text("none"), 5, file));
        // The return value is the length copied, and the quotes around the value are dropped.
        Assert.Equal(6u, Module1.GetPrivateProfileString(Text("TWO"), Text("S"), Text("d"), buf, 16, file));
        Assert.Equal("quoted", Str(buf));
        // A buffer of 4 holds 3 characters plus the terminator.
        Assert.Equal(3u, Module1.GetPrivateProfileString(Text("Two"), Text("s"), Text("d"), buf, 4, file));
        Assert.Equal("quo", Str(buf));
        // Trailing blanks are trimmed from the default, giving "df" and 2.
        Assert.Equal(2u, Module1.GetPrivateProfileString(Text("Two"), Text("none"), Text("df  "), buf, 16, file));
        Assert.Equal("df", Str(buf));
        File.Delete(path);
        // With the file gone and a null default, the buffer is left empty and 0 is returned.
        Assert.Equal(0u, Module1.GetPrivateProfileString(Text("One"), Text("n"), null, buf, 16, file));
        Assert.Equal("", Str(buf));
    }
}
