/*
 * Exercises the native module's ordered containers by building each empty tree by hand with
 * NewTree, filling it through the module's insert functions and walking it with its end, increment
 * and decrement iterator functions. All the trees share one layout: the head pointer at +4 and the
 * size at +8, and nodes hold left at +0, parent at +4 and right at +8, with a colour byte at a
 * per-type offset (40 or 44) followed by a nil flag. Head doubles as end(); its left is the
 * leftmost node, its parent the root and its right the rightmost. The last two tests cover a
 * vector of template variables, a pointer vector's growth rule and an owner of an array buffer.
 */
using System.Collections.Generic;
using Xunit;
using static Native;
using W = DialogEditor.Module1;

public unsafe class ContainersTests
{
    // An empty tree as MSVC builds it: +4 a black nil head linked to itself, +8 size 0.
    static byte* NewTree(int nodeSize, int colour)
    {
        byte* tree = Alloc(12);
        byte* head = Alloc(nodeSize);
        *(byte**)head = *(byte**)(head + 4) = *(byte**)(head + 8) = head;
        // The colour byte and the nil flag after it are both set; tree walks stop when they reach
        // a node whose nil flag is set.
        head[colour] = head[colour + 1] = 1;
        *(byte**)(tree + 4) = head;
        return tree;
    }

    /// <summary>
    /// Every container here starts with this head pointer at +4, so Head also gives each one's
    /// end().
    /// </summary>
    static byte* Head(byte* tree) => *(byte**)(tree + 4);

    static string Read(void* s) => Str((sbyte*)Module1.StringChars(s, 1), (int)Module1.StringSize((std.NarrowString*)s));

    static std.NarrowString* New(string text) => Module1.StringConstruct((std.NarrowString*)Alloc(28), Text(text));

    [Fact]
    public void MessagesWalkInOrderWithCountAndBounds()
    {
        // The message object is 16 bytes with its map at +4, so the map's head pointer lands at
        // msg + 8 and its size at msg + 12. Only the head of a fresh tree is copied in.
        byte* msg = Alloc(16);
        byte* tree = msg + 4;
        *(byte**)(tree + 4) = Head(NewTree(48, 44));
        long result;
        // The keys arrive out of order and key 2 comes twice. The walk below keeps both key-2
        // entries in insertion order, while MessageCount still reports 3 for the four entries.
        foreach (var (key, text) in new[] { (3u, "c"), (1u, "a"), (2u, "b1"), (2u, "b2") })
        {
            uint number = key;
            sbyte* chars = Text(text);
            // ConstructPair builds a 32-byte pair from the number and the C string; the walk reads
            // the number back at +0 and the string at +4.
            Module1.MessageMapInsert((std.MessageMapTree*)tree, (std.MessageMapInsertResult*)&result, (std.NumberStringPair*)Module1.ConstructPair((std.NumberStringPairBase*)Alloc(32), &number, &chars));
        }
        Assert.Equal(3u, Module1.MessageCount((FOMsg*)msg));
        var walk = new List<string>();
        // MessageMapEnd, StringSetEnd and DatIndexEnd give end(), the head; the walks start at its
        // left, the leftmost node.
        void* end, it;
        Module1.MessageMapEnd((std.MessageMapTree*)tree, (std.MessageMapConstIterator*)&end);
        for (it = *(void**)end; it != end; Module1.IncrementIterator((std.MessageMapConstIterator*)&it))
        {
            byte* value = (byte*)Module1.IteratorValue((std.MessageMapConstIterator*)&it);
            walk.Add(*(uint*)value + Read(value + 4));
        }
        Assert.Equal(new[] { "1a", "2b1", "2b2", "3c" }, walk);
        uint two = 2, three = 3;
        // The lower bound of 2 is the first key-2 entry, "b1". The upper bound of 2 skips both
        // key-2 entries and lands on "c". The upper bound of 3, the largest key, falls off the end
        // to the head.
        Module1.MessageMapLowerBound((std.MessageMapTree*)tree, (std.MessageMapIterator*)&it, &two);
        Assert.Equal("b1", Read((byte*)Module1.IteratorValue((std.MessageMapIterator*)&it) + 4));
        Module1.MessageMapUpperBound((std.MessageMapTree*)tree, (std.MessageMapIterator*)&it, &two);
        Assert.Equal("c", Read((byte*)Module1.IteratorValue((std.MessageMapIterator*)&it) + 4));
        Module1.MessageMapUpperBound((std.MessageMapTree*)tree, (std.MessageMapIterator*)&it, &three);
        Assert.True(it == Head(tree));
        Module1.DestroyMessageMap((std.MessageMap*)tree);
    }

    [Fact]
    public void StringSetRefusesADuplicateAndWalksBothWays()
    {
        // Set nodes are 44 bytes: three links take bytes 0 to 11, the 28-byte key string bytes 12
        // to 39, then the colour at 40 and the nil flag at 41.
        byte* set = NewTree(44, 40);
        // Each insert result is 8 bytes: the node pointer in the first 4 and a flag byte at +4
        // that is 1 when a node was added.
        long b, first, again;
        Module1.StringSetInsert((std.StringSetTree*)set, (std.StringSetInsertResult*)&b, New("b"));
        // This overload takes the key as a plain character buffer rather than a string object.
        Module1.StringSetInsert((std.StringSetTree*)set, (std.StringSetInsertResult*)&first, (NativeArrays.CharArray8192*)Text("a"));
        Module1.StringSetInsert((std.StringSetTree*)set, (std.StringSetInsertResult*)&again, New("b"));
        // The first "b" is added, but the second is refused. It reports flag 0 and hands back the
        // existing node, and the size stays at 2.
        Assert.Equal(1, ((byte*)&b)[4]);
        Assert.Equal(0, ((byte*)&again)[4]);
        Assert.True(*(void**)&again == *(void**)&b);
        Assert.Equal(2u, *(uint*)(set + 8));
        var walk = new List<string>();
        void* end, it;
        Module1.StringSetEnd((std.StringSetTree*)set, (std.StringSetConstIterator*)&end);
        for (it = *(void**)end; it != end; Module1.IncrementIterator((std.StringSetConstIterator*)&it))
        {
            walk.Add(Read((byte*)it + 12));
        }
        // The walk goes backward from end to the node of "a": DecrementIterator returns the
        // iterator's address, and dereferencing it gives the node. End steps to b and then to a,
        // which appends "b" and "a".
        for (it = end; it != *(void**)&first;)
        {
            walk.Add(Read(*(byte**)Module1.DecrementIterator((std.StringSetConstIterator*)&it) + 12));
        }
        Assert.Equal(new[] { "a", "b", "b", "a" }, walk);
        void** range = stackalloc void*[2];
        // For the present key "b", the range is the b node and end(), because b is the last node.
        Module1.StringSetEqualRange((std.StringSetTree*)set, (std.StringSetRange*)range, New("b"));
        Assert.True(range[0] == *(void**)&b && range[1] == Head(set));
        // "ab" is absent and sorts between "a" and "b", so both bounds fall on the b node, giving
        // an empty range.
        Module1.StringSetEqualRange((std.StringSetTree*)set, (std.StringSetRange*)range, New("ab"));
        Assert.True(range[0] == *(void**)&b && range[1] == *(void**)&b);
        // Erasing from the root (the head's parent) frees every node but leaves the head
        // allocated.
        Module1.EraseSubtree((std.StringSetTree*)set, *(std.fs._Node**)(Head(set) + 4));
    }

    [Fact]
    public void ArchiveIndexesFindWalkAndMissToTheEnd()
    {
        // The indexes have no insert in the files; a set of strings has their node shape up to
        // the key at +12.
        byte* index = NewTree(44, 40);
        long result;
        foreach (string name in new[] { "b.frm", "a.frm", "c.frm" })
        {
            Module1.StringSetInsert((std.StringSetTree*)index, (std.StringSetInsertResult*)&result, New(name));
        }
        var walk = new List<string>();
        void* end, it;
        // On these indexes, IteratorValue returns the key string itself, so Read takes the value
        // as it is rather than at an offset.
        Module1.DatIndexEnd((std.DatIndexTree*)index, (std.DatIndexIterator*)&end);
        for (it = *(void**)end; it != end; Module1.IncrementIterator((std.DatIndexIterator*)&it))
        {
            walk.Add(Read(Module1.IteratorValue((std.DatIndexIterator*)&it)));
        }
        // The find lands on "b.frm", and one increment moves to "c.frm", which becomes the walk's
        // fourth entry.
        Module1.ZipIndexFind((std.ZipIndexTree*)index, (std.ZipIndexIterator*)&it, New("b.frm"));
        Module1.IncrementIterator((std.ZipIndexIterator*)&it);
        walk.Add(Read(Module1.IteratorValue((std.ZipIndexIterator*)&it)));
        Assert.Equal(new[] { "a.frm", "b.frm", "c.frm", "c.frm" }, walk);
        // "bb.frm" sorts between b and c, but because it is missing, find returns end instead of
        // the next node. "d.frm" sorts past every key and also gives end.
        Module1.DatIndexFind((std.DatIndexTree*)index, (std.DatIndexIterator*)&it, New("bb.frm"));
        Assert.True(it == end);
        Module1.ZipIndexFind((std.ZipIndexTree*)index, (std.ZipIndexIterator*)&it, New("d.frm"));
        Assert.True(it == end);
        Module1.DestroyDatIndex((std.DatIndex*)index);
    }

    [Fact]
    public void NameMapWalksThroughItsNodesAndErases()
    {
        // Name map nodes are 48 bytes with the colour at 44. This test links three of them by hand
        // instead of inserting them.
        byte* map = NewTree(48, 44);
        byte* head = Head(map);
        byte* node(int i, byte* left, byte* parent, byte* right)
        {
            // Nodes come from NodeAllocate with a null allocator object and a count of 1.
            byte* n = (byte*)W.NodeAllocate((std.NameMapNodeAllocator*)null, 1);
            // The name is built at +12 and is long enough to need a heap buffer, so erasing the
            // nodes must free the strings too.
            Module1.StringConstruct((std.NarrowString*)(n + 12), Text("name" + i + "-long-enough-for-the-heap"));
            *(byte**)n = left;
            *(byte**)(n + 4) = parent;
            *(byte**)(n + 8) = right;
            // Each node is black (colour 1) and not nil (0), which gives a valid three-node tree.
            n[44] = 1;
            n[45] = 0;
            return n;
        }
        // The root holds name1, with name0 on its left and name2 on its right. The head's left and
        // right point at those two, as leftmost and rightmost, and its parent points at the root.
        byte* root = node(1, head, head, head);
        *(byte**)root = *(byte**)head = node(0, head, root, head);
        *(byte**)(root + 8) = *(byte**)(head + 8) = node(2, head, root, head);
        *(byte**)(head + 4) = root;
        var walk = new List<string>();
        for (void* it = *(void**)head; it != head; W.IncrementIterator((std.NameMapIterator*)&it))
        {
            // NodeValue gives the string; its first five characters, "nameN", identify the node.
            walk.Add(Read(W.NodeValue((std.NameMapTreeVal._Node*)it)).Substring(0, 5));
        }
        Assert.Equal(new[] { "name0", "name1", "name2" }, walk);
        // The nodes go first, then FreeNameMapHead frees the head that NewTree allocated.
        W.EraseSubtree((std.NameMapTree*)map, (std.NameMapTreeVal._Node*)root);
        W.FreeNameMapHead((std.NameMapContainer*)map);
    }

    [Fact]
    public void InsertPairKeepsTheFirstValueOfAKey()
    {
        byte* map = NewTree(48, 44);
        long second = 0;
        foreach (var (key, text) in new[] { (5u, "five"), (2u, "two"), (0u, "zero"), (5u, "again") })
        {
            // Each pair is 8 bytes: the key at +0 and a C string pointer at +4.
            byte* pair = Alloc(8);
            *(uint*)pair = key;
            *(sbyte**)(pair + 4) = Text(text);
            W.InsertPair((std.NumberMapTree*)map, (std.NumberMapInsertResult*)&second, (std.NumberCStringPair*)pair);
        }
        // The last insert of key 5 is refused with flag 0, and its result points at the existing
        // node, whose string at +16 is still "five". The map holds 3 keys, and its leftmost node,
        // key 0, holds "zero".
        Assert.Equal(0, ((byte*)&second)[4]);
        Assert.Equal("five", Read(*(byte**)&second + 16));
        Assert.Equal(3u, *(uint*)(map + 8));
        Assert.Equal("zero", Read(*(byte**)Head(map) + 16));
    }

    [Fact]
    public void ManyInsertsKeepTheSetOrderedAndBalanced()
    {
        byte* set = NewTree(44, 40);
        long result;
        for (int i = 0; i < 300; i++)
        {
            // Because 37 and 101 share no factor, i from 0 to 100 yields every value from 0 to 100
            // exactly once, and later i repeat them. For example, i = 3 gives 111 % 101 = 10,
            // stored as "010". The "d3" padding makes string order match numeric order.
            Module1.StringSetInsert((std.StringSetTree*)set, (std.StringSetInsertResult*)&result, New(((i * 37) % 101).ToString("d3")));
        }
        Assert.Equal(101u, *(uint*)(set + 8));
        void* it;
        Module1.StringSetEnd((std.StringSetTree*)set, (std.StringSetConstIterator*)&it);
        // Stepping back from end 101 times visits "100" down to "000" and ends on the leftmost
        // node.
        for (int i = 100; i >= 0; i--)
        {
            Module1.DecrementIterator((std.StringSetConstIterator*)&it);
            Assert.Equal(i.ToString("d3"), Read((byte*)it + 12));
        }
        Assert.True(it == *(void**)Head(set));
        byte* root = *(byte**)(Head(set) + 4);
        // The root must be black.
        Assert.Equal(1, root[40]);
        BlackHeight(root, Head(set));
    }

    // The black nodes on every path down, failing on a red node with a red child or on paths
    // with different counts.
    static int BlackHeight(byte* node, byte* head)
    {
        // The head serves as every leaf and counts as one black node.
        if (node == head)
        {
            return 1;
        }
        byte* left = *(byte**)node, right = *(byte**)(node + 8);
        // Colour 0 is red. A red node may not have a red child; the head's colour byte is 1, so
        // leaves never fail this check.
        Assert.False(node[40] == 0 && (left[40] == 0 || right[40] == 0));
        int height = BlackHeight(left, head);
        Assert.Equal(height, BlackHeight(right, head));
        // A black node adds 1 and a red node adds 0 to the height counted below it.
        return height + node[40];
    }

    [Fact]
    public void VarListGrowsWhilePushingItsOwnElement()
    {
        std.TemplateVarVector* list = W.InitVarList((std.TemplateVarVector*)Alloc(12));
        TemplateVar** vars = (TemplateVar**)Alloc(16);
        for (int i = 0; i < 4; i++)
        {
            // These pointer values are only stored and compared, never dereferenced.
            vars[i] = (TemplateVar*)(0x100 + i);
            W.VarListPushBack(list, vars + i);
        }
        Assert.Equal(4u, W.VarListCount(list));
        // Four pushes one at a time leave the capacity at exactly 4.
        Assert.Equal(4u, W.VectorCapacity(list));
        // Pushing element 1 into the full vector grows the capacity by half, from 4 to 6. The new
        // element still reads 0x101, so the value is taken before the old storage goes.
        W.VarListPushBack(list, W.VarListAt(list, 1));
        Assert.Equal(6u, W.VectorCapacity(list));
        Assert.True(*W.VarListAt(list, 4) == (TemplateVar*)0x101);
        // An address inside the five used elements counts as contained, but slot 5, inside the
        // capacity yet past the end, does not.
        Assert.True(W.VarListContains(list, W.VarListAt(list, 4)));
        Assert.False(W.VarListContains(list, W.VarListAt(list, 5)));
        W.DestroyVarList(list);
        // After DestroyVarList, the count reads 0.
        Assert.Equal(0u, W.VarListCount(list));
        W.DestroyWd((std.wd*)list);
        Module1.dgt((std.mp*)list);
    }

    [Fact]
    public void PointerVectorGrowsByHalfAndTheBufferOwnerHandsOver()
    {
        std.kf* vector = Module1.ConstructCStringVector((std.kf*)Alloc(12));
        *(sbyte***)((byte*)vector + 8) = (sbyte**)40;
        // GrowTo(11) gives 10 + 10 / 2 = 15, which covers 11. GrowTo(20) finds 15 too small and
        // returns 20. The capacity is still 10 afterwards, so GrowTo only computes a size and does
        // not grow the vector.
        Assert.Equal(15u, Module1.CStringVectorGrowTo(vector, 11));
        Assert.Equal(20u, Module1.CStringVectorGrowTo(vector, 20));
        ArrayOwner* owner = Module1.ConstructArrayOwner((ArrayOwner*)Alloc(4), (byte*)Module1.NewArray(8));
        byte* held = Module1.ArrayOwnerGet(owner);
        // Resetting to the pointer already held keeps it, and Release then returns it and leaves
        // the owner unset. The pointer is reset into the owner once more so that DestroyArrayOwner
        // frees it.
        Module1.ArrayOwnerReset(owner, held);
        Assert.True(Module1.ArrayOwnerRelease(owner) == held && !Module1.ArrayOwnerIsSet(owner));
        Module1.ArrayOwnerReset(owner, held);
        Module1.DestroyArrayOwner(owner);
    }
}
