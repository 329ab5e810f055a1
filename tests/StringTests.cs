/*
 * Checks the module's narrow and wide string routines against a 28-byte layout that the tests read
 * directly. The text or its heap pointer is at 0, the size at 16 and the capacity at 20. New
 * builds a narrow string from a C string. Read copies out StringSize bytes from StringChars, and
 * Capacity reads the word at 20. The tests follow when text moves from the inline buffer to the
 * heap, how capacity grows, how operations read from the string's own storage, and how moves and
 * pairs copy or hand over heap text.
 */
using System;
using Xunit;
using static Native;
using W = DialogEditor.Module1;

public unsafe class StringTests
{
    static std.NarrowString* New(string text)
    {
        return Module1.StringConstruct((std.NarrowString*)Alloc(28), Text(text));
    }

    static string Read(std.NarrowString* s) => Str((sbyte*)Module1.StringChars(s, 1), (int)Module1.StringSize(s));

    static uint Capacity(void* s) => *(uint*)((byte*)s + 20);

    [Fact]
    public void BuildKeepsShortTextInlineAndLongOnTheHeap()
    {
        std.NarrowString* small = New("fifteen chars..");
        Assert.Equal("fifteen chars..", Str((sbyte*)small));
        // 15 bytes fit the inline buffer, with capacity 15. One more byte moves the text to the
        // heap with capacity 31.
        Assert.Equal(15u, Capacity(small));
        std.NarrowString* large = New("sixteen chars...");
        Assert.Equal(31u, Capacity(large));
        Assert.Equal("sixteen chars...", Str(*(sbyte**)large));
        // Tidy drops the heap text and returns to the empty inline state with capacity 15.
        Module1.StringTidy(large);
        Assert.Equal(15u, Capacity(large));
        Assert.Equal(0u, Module1.StringSize(large));
    }

    [Fact]
    public void AssignTakesAPartOfItself()
    {
        std.NarrowString* small = New("abcdef");
        // The source points 2 bytes into the string's own inline buffer. The result "cdef" shows
        // it was read correctly while being overwritten.
        Module1.StringAssign(small, (sbyte*)small + 2);
        Assert.Equal("cdef", Read(small));
        std.NarrowString* large = New("0123456789abcdefghij");
        Module1.StringAssign(large, *(sbyte**)large + 10);
        Assert.Equal("abcdefghij", Read(large));
        // This assigns the substring starting at position 2 with count 3, taken from the string
        // itself.
        Module1.StringAssign(large, large, 2, 3);
        Assert.Equal("cde", Read(large));
    }

    [Fact]
    public void AppendCrossesToTheHeapAndFromItself()
    {
        std.NarrowString* s = New("0123456789");
        // 10 + 5 = 15 still fits inline. Adding "f" needs 16, which moves the text to the heap
        // with capacity 31.
        Module1.StringAddAssign(s, Text("abcde"));
        Assert.Equal(15u, Capacity(s));
        Module1.StringAddAssign(s, Text("f"));
        Assert.Equal("0123456789abcdef", Read(s));
        Assert.Equal(31u, Capacity(s));
        Module1.StringAddAssign(s, s);
        Assert.Equal("0123456789abcdef0123456789abcdef", Read(s));
        // From a pointer into itself while it grows (capacity 47): read after the growth.
        Module1.StringAppend(s, (sbyte*)Module1.StringChars(s, 1), 16);
        Assert.Equal("0123456789abcdef0123456789abcdef0123456789abcdef", Read(s));
    }

    [Fact]
    public void GrowthTakesHalfAgainTheCapacityWhenThatIsMore()
    {
        // 40 bytes give capacity 47. Adding 8 needs 48, but half again of 47 is 47 + 23 = 70,
        // which is larger, so capacity becomes 70.
        std.NarrowString* s = New(new string('x', 40));
        Assert.Equal(47u, Capacity(s));
        Module1.StringAddAssign(s, Text("12345678"));
        Assert.Equal(70u, Capacity(s));
        Assert.Equal(new string('x', 40) + "12345678", Read(s));
    }

    [Fact]
    public void CompareOrdersByBytesThenLength()
    {
        std.NarrowString* s = New("abc");
        Assert.True(Module1.StringEqualsCString(s, Text("abc")));
        Assert.False(Module1.StringEqualsCString(s, Text("ab")));
        // The sign follows the first differing byte, then length. "abc" is greater than "ab", less
        // than "abcd", and less than "abd" because c is less than d. From position 1, a count of 5
        // is cut to "bc", which compares equal.
        Assert.Equal(1, Module1.StringCompare(s, Text("ab")));
        Assert.Equal(-1, Module1.StringCompare(s, Text("abcd")));
        Assert.Equal(-1, Module1.StringCompare(s, Text("abd")));
        Assert.Equal(0, Module1.StringCompare(s, 1, 5, Text("bc")));
    }

    [Fact]
    public void PositionPastTheEndIsRefused()
    {
        std.NarrowString* s = New("abc");
        // Position 4 is past size 3 and throws. Position 3, equal to the size, is allowed and
        // yields an empty string.
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.StringAssign(New(""), s, 4, 1));
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.StringCompare(s, 4, 0, Text("")));
        Assert.Throws<ArgumentOutOfRangeException>(() => Module1.StringAppend(New(""), s, 4, 1));
        Module1.StringAssign(s, New("xyz"), 3, 1);
        Assert.Equal("", Read(s));
    }

    [Fact]
    public void MoveHandsOverTheHeapText()
    {
        std.NarrowString* from = New("a heap text, long enough");
        sbyte* chars = *(sbyte**)from;
        std.NarrowString* to = New("old");
        // The target takes the source's heap pointer itself. The source is left empty and inline
        // with capacity 15.
        Module1.StringMoveAssign(to, from);
        Assert.True(chars == *(sbyte**)to);
        Assert.Equal("a heap text, long enough", Read(to));
        Assert.Equal(0u, Module1.StringSize(from));
        Assert.Equal(15u, Capacity(from));
    }

    [Fact]
    public void PairsCopyTheirStringAndNumber()
    {
        byte* intString = Alloc(32);
        int key = 7;
        sbyte* text = Text("seven, spelt out in full");
        // This pair has its int at 0 and a string at +4. The copied pair gets its own heap text,
        // so the two pointers differ.
        Module1.ConstructPair((std.NumberStringPairBase*)intString, &key, &text);
        byte* copy = Alloc(32);
        Module1.AllocatorConstruct(null, (std.NumberStringPair*)copy, (std.NumberStringPair*)intString);
        Assert.Equal(7, *(int*)copy);
        Assert.Equal("seven, spelt out in full", Read((std.NarrowString*)(copy + 4)));
        Assert.True(*(sbyte**)(copy + 4) != *(sbyte**)(intString + 4));

        byte* stringInt = Alloc(32);
        *(sbyte**)stringInt = Text("nine");
        *(int*)(stringInt + 4) = 9;
        byte* built = Alloc(32);
        // This pair holds a 28-byte string at 0 and its int at +28. Copying it copies both fields.
        Module1.ConstructPair((std.StringIntPair*)built, (std.CStringIntPair*)stringInt);
        byte* copied = Alloc(32);
        Module1.ConstructPair(null, (std.StringIntPair*)copied, (std.StringIntPair*)built);
        Assert.Equal("nine", Read((std.NarrowString*)copied));
        Assert.Equal(9, *(int*)(copied + 28));
    }

    [Fact]
    public void WideStringsCopyResizeAndClear()
    {
        foreach (string text in new[] { "seven..", "eight..." })
        {
            // The source laid out by hand: inline below capacity 8, else on the heap.
            byte* from = Alloc(28);
            // Text under 8 wide chars stays inline with capacity 7. Eight chars go to a 32-byte
            // heap block with capacity 15.
            char* chars = text.Length < 8 ? (char*)from : (char*)Alloc(32);
            *(char**)from = chars;
            *(uint*)(from + 20) = text.Length < 8 ? 7u : 15u;
            *(uint*)(from + 16) = (uint)text.Length;
            for (int i = 0; i < text.Length; i++)
            {
                chars[i] = text[i];
            }
            std.WideString* to = W.CopyWideString((std.WideString*)Alloc(28), (std.WideString*)from);
            // The copy keeps the same inline-or-heap choice as its source. Resizing to 3 keeps the
            // first three chars, and clearing returns to capacity 7 with length 0.
            Assert.Equal(text.Length < 8 ? 7u : 15u, Capacity(to));
            Assert.Equal(text, new string((char*)Module1.StringChars(to, 2)));
            W.SetWideStringSize(to, 3);
            Assert.Equal(text.Substring(0, 3), new string((char*)Module1.StringChars(to, 2)));
            W.ClearWideString(to);
            Assert.Equal(7u, Capacity(to));
            Assert.Equal(0u, W.WideStringLength(to));
        }
    }
}
