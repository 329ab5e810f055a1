/*
 * Checks that the dialog records, built from narrow strings, copy deeply, grow safely and are
 * destroyed with their text. Demand results are 204 bytes with a string at +0; answers are 40
 * bytes holding two demand vectors; dialogs are 60 bytes; NPC infos are 228 bytes; option records
 * sit in a linked list. Read decodes a string in place: its size is at +16 and its capacity at
 * +20, and the characters lie inline below capacity 16 or behind a heap pointer at +0. Vectors are
 * read as begin and end pointers at +0 and +4.
 */
using Xunit;
using static Native;

public unsafe class DialogRecordsTests
{
    // Texts of 16 bytes or more, so each string owns a heap buffer.
    const string Long = "a text long enough for the heap ";

    static void Set(void* s, string text) => Module1.StringAssign((std.NarrowString*)s, Text(text), (uint)text.Length);

    static string Read(void* s)
    {
        byte* p = (byte*)s;
        return Str(*(uint*)(p + 20) >= 16 ? *(sbyte**)p : (sbyte*)p, *(int*)(p + 16));
    }

    static byte* First(byte* vector) => *(byte**)vector;

    /// <summary>
    /// The element count is the byte distance between end and begin divided by the record size; for
    /// example, 612 / 204 = 3.
    /// </summary>
    static int Count(byte* vector, int size) => (*(int*)(vector + 4) - *(int*)vector) / size;

    [Fact]
    public void ThreeDemandsAppendedToAnEmptyListKeepTheirContents()
    {
        byte* list = Alloc(16);
        Module1.ConstructDemandList((std.DemandResultVector*)list);
        // Besides its string, a demand has plain bytes at 28 and 203, and the test changes both on
        // each pass.
        byte* demand = Alloc(204);
        Module1.StringConstruct((std.NarrowString*)demand);
        for (int i = 0; i < 3; i++)
        {
            Set(demand, Long + i);
            demand[28] = (byte)(i + 1);
            demand[203] = (byte)(i + 7);
            // Each push copies the record, so refilling the same demand for the next pass leaves
            // the earlier entries as they were.
            Module1.DemandListPushBack((std.DemandResultVector*)list, (DemandResult*)demand);
        }
        Assert.Equal(3, Count(list, 204));
        for (int i = 0; i < 3; i++)
        {
            byte* d = First(list) + i * 204;
            Assert.Equal(Long + i, Read(d));
            Assert.Equal(i + 1, d[28]);
            Assert.Equal(i + 7, d[203]);
        }
        // The range covers 612 bytes, which is 3 records of 204.
        Module1.DestroyDemandResults((DemandResult*)First(list), (DemandResult*)(First(list) + 612), null);
    }

    [Fact]
    public void ARecordTakenFromTheListItselfIsAppendedWhenTheListGrows()
    {
        byte* demands = Alloc(16);
        byte* demand = Alloc(204);
        Set(Module1.StringConstruct((std.NarrowString*)demand), Long);
        Module1.DemandListPushBack((std.DemandResultVector*)demands, (DemandResult*)demand);
        // The list is full: appending its own first record moves the storage under it.
        Module1.DemandListPushBack((std.DemandResultVector*)demands, (DemandResult*)First(demands));
        Assert.Equal(2, Count(demands, 204));
        Assert.Equal(Long, Read(First(demands) + 204));

        // An answer owns its demands: the copy appended from the list has storage of its own.
        byte* answers = Alloc(16);
        byte* answer = Alloc(40);
        // An answer keeps one demand vector at +0 and another at +16, with a plain byte at 32.
        // Only the first vector gets an entry.
        Module1.DemandListPushBack((std.DemandResultVector*)answer, (DemandResult*)demand);
        answer[32] = 5;
        Module1.AnswerListPushBack((std.DialogAnswerVector*)answers, (DialogAnswer*)answer);
        Module1.AnswerListPushBack((std.DialogAnswerVector*)answers, (DialogAnswer*)First(answers));
        Assert.Equal(2, Count(answers, 40));
        byte* copy = First(answers) + 40;
        Assert.Equal(5, copy[32]);
        Assert.Equal(1, Count(copy, 204));
        Assert.Equal(0, Count(copy + 16, 204));
        // The copied answer's demand sits at a different address, and changing the original's text
        // does not reach it.
        Assert.NotEqual((int)First(First(answers)), (int)First(copy));
        Set(First(First(answers)), "changed");
        Assert.Equal(Long, Read(First(copy)));

        // A dialog owns its answers and destroys them with its text.
        byte* dialog = Alloc(60);
        *(byte**)dialog = First(answers);
        *(byte**)(dialog + 4) = First(answers) + 80;
        Set(Module1.StringConstruct((std.NarrowString*)(dialog + 16)), Long);
        Module1.DestroyDialog((Dialog*)dialog);
        // The text's size word is at 16 + 16 = 32, and it reads 0 after destruction.
        Assert.Equal(0, *(int*)(dialog + 32));
    }

    [Fact]
    public void CopiedNpcInfoRangeKeepsItsTextWhenTheSourceChanges()
    {
        byte* source = Alloc(456);
        for (int i = 0; i < 2; i++)
        {
            Set(Module1.StringConstruct((std.NarrowString*)(source + i * 228)), Long + i);
            // Each info's plain byte at 227 gets 3 and 4, so the copy's byte 455 (228 + 227) must
            // read 4.
            source[i * 228 + 227] = (byte)(i + 3);
        }
        byte* copy = Alloc(456);
        // The uninitialised copy constructs into raw memory and returns the end of the
        // destination.
        NpcInfo* end = Module1.UninitializedCopyNpcInfos((NpcInfo*)source, (NpcInfo*)(source + 456), (NpcInfo*)copy, null);
        Assert.Equal((int)(copy + 456), (int)end);
        Set(source, "changed");
        Assert.Equal(Long + 0, Read(copy));
        Assert.Equal(Long + 1, Read(copy + 228));
        Assert.Equal(4, copy[455]);

        // Assigning onto the copies replaces their text and their plain bytes.
        source[227] = 9;
        // Only the first source record is assigned, onto the first copy; the second copy keeps its
        // text.
        Module1.CopyNpcInfos((NpcInfo*)source, (NpcInfo*)(source + 228), (NpcInfo*)copy);
        Assert.Equal("changed", Read(copy));
        Assert.Equal(9, copy[227]);
        Module1.DestroyNpcInfos((NpcInfo*)copy, (NpcInfo*)(copy + 456), null);
        // After destruction, the size word of the second copy's string (228 + 16) reads 0.
        Assert.Equal(0, *(int*)(copy + 228 + 16));
    }

    [Fact]
    public void CopiedStringRangeKeepsItsText()
    {
        byte* source = Alloc(56);
        Set(Module1.StringConstruct((std.NarrowString*)source), Long);
        // One long and one short string, so the copy handles both a heap buffer and inline
        // characters.
        Set(Module1.StringConstruct((std.NarrowString*)(source + 28)), "short");
        byte* copy = Alloc(56);
        std.NarrowString* end = Module1.UninitializedCopyStrings((std.NarrowString*)source, (std.NarrowString*)(source + 56), (std.NarrowString*)copy, null);
        Assert.Equal((int)(copy + 56), (int)end);
        Set(source, "changed");
        Assert.Equal(Long, Read(copy));
        Assert.Equal("short", Read(copy + 28));
    }

    [Fact]
    public void OptionListIsBuiltAndWalkedInOrder()
    {
        // The list head node links to itself, and the list keeps it at +4. Nodes hold next at +0
        // and prev at +4, with the 36-byte record from +8: an int at +0, a string at +4 and an int
        // at +32.
        byte* head = Alloc(44);
        *(byte**)head = head;
        *(byte**)(head + 4) = head;
        byte* list = Alloc(12);
        *(byte**)(list + 4) = head;
        byte* moved = Alloc(36);
        *(int*)moved = 1;
        Set(Module1.StringConstruct((std.NarrowString*)(moved + 4)), Long + "moved");
        byte* copied = Alloc(36);
        *(int*)(copied + 32) = 2;
        Set(Module1.StringConstruct((std.NarrowString*)(copied + 4)), Long + "copied");

        std.OptionListIterator result;
        // Inserting before the head appends. The rvalue overload moves the string out and leaves
        // the source empty, while the copy overload leaves its source intact.
        Module1.OptionListInsert((std.OptionList*)list, &result, new std.OptionListConstIterator { _Ptr = head }, (std.OptionRecordRvalue*)moved);
        Module1.OptionListInsert((std.OptionList*)list, &result, new std.OptionListConstIterator { _Ptr = head }, (std.OptionRecord*)copied);
        // Before the first node: it becomes the new first.
        Module1.OptionListInsert((std.OptionList*)list, &result, new std.OptionListConstIterator { _Ptr = *(void**)head }, (std.OptionRecord*)copied);
        Assert.Equal(3u, Module1.OptionListSize((std.OptionList*)list));
        Assert.Equal("", Read(moved + 4));
        Assert.Equal(Long + "copied", Read(copied + 4));

        var texts = new System.Collections.Generic.List<string>();
        std.OptionListConstIterator it;
        Module1.ConstructIterator(&it);
        Assert.True(it._Ptr == null);
        for (it._Ptr = *(void**)head; it._Ptr != head; Module1.IncrementIterator(&it))
        {
            texts.Add(Read((byte*)it._Ptr + 12));
        }
        Assert.Equal(new[] { Long + "copied", Long + "moved", Long + "copied" }, texts);
        byte* first = *(byte**)head;
        byte* last = *(byte**)(head + 4);
        // The first node's next is the moved node, whose record int is 1. The last node's int at 8
        // + 32 = 40 is the copied value 2.
        Assert.Equal(1, *(int*)(*(byte**)first + 8));
        Assert.Equal(2, *(int*)(last + 40));
        // The last node's prev and the first node's next are both the middle node.
        Assert.True(*(byte**)(last + 4) == *(byte**)first);

        Module1.DeleteOption((std.OptionRecord*)(first + 8), 0);
        // The record's string starts at +4, so first + 32 is its capacity word. A value of 15
        // shows the string reset to its empty inline state.
        Assert.Equal(15, *(int*)(first + 32));
    }

    [Fact]
    public void OperatorsAndSpeakersAreAcceptedOrRefused()
    {
        // Each of these ten characters counts as an operator; letters, other symbols and a space
        // do not.
        foreach (char c in "><=+-*/!}{")
        {
            Assert.True(Module1.IsOperator(null, (sbyte)c));
        }
        foreach (char c in "a%&( ")
        {
            Assert.False(Module1.IsOperator(null, (sbyte)c));
        }
        // Only 'p' and 'n' are tested as speakers; 'x' is refused.
        Assert.True(Module1.IsSpeaker(null, (sbyte)'p'));
        Assert.True(Module1.IsSpeaker(null, (sbyte)'n'));
        Assert.False(Module1.IsSpeaker(null, (sbyte)'x'));
    }
}
