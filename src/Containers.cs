// The module's trees and the pointer vector's growth.
//
// Every map, set and multimap here is one MSVC _Tree: +4 the head node, +8 the size. A node holds
// its left (+0), parent (+4) and right (+8) links, its value from +12, then the colour byte (0 red,
// 1 black) and the is-nil byte. The head is the nil node: its parent is the root, its left the
// leftmost node, its right the rightmost; leaf links point at the head. The trees differ only in
// their value, which owns one string:
// - set of strings (std.StringSetTree): the string at +12, colour +40, nil +41 (44-byte node,
//   AllocateSetNodes);
// - FOMsg's multimap (std.MessageMapTree) and the map of InsertPair (std.NumberMapTree): a uint key
//   at +12, the string at +16, colour +44, nil +45 (48 bytes, as the name map's nodes);
// - FalloutDatFile's and ZipFile's indexes (std.DatIndexTree, std.ZipIndexTree) and the name map:
//   keyed by the string at +12; the rest of their value is not in the files and is taken to own
//   nothing.
internal partial class Module1
{
    private static unsafe byte** TreeLeft(byte* node) => (byte**)node;

    private static unsafe byte** TreeParent(byte* node) => (byte**)(node + 4);

    private static unsafe byte** TreeRight(byte* node) => (byte**)(node + 8);

    // Whether the link of node on side (0 left, 8 right) leads to the head. The iterators hold only a
    // node, and the nil byte's offset depends on the value's size, so they tell the head by its
    // links: a real child's parent is node; the head's parent is the root, and its link on that side
    // (the leftmost or rightmost node) is node itself when node is the root.
    private static unsafe bool TreeLeafLink(byte* node, int side)
    {
        byte* next = *(byte**)(node + side);
        return *TreeParent(next) != node || *(byte**)(next + side) == node;
    }

    // The root and the head are each other's parent; no other node is its parent's parent.
    private static unsafe bool TreeRootOrHead(byte* node) => *TreeParent(*TreeParent(node)) == node;

    // MSVC's _Inc: the least node of the right subtree, else up to the first parent reached from
    // its left (the head past the rightmost node).
    private static unsafe byte* TreeIncrement(byte* node)
    {
        if (!TreeLeafLink(node, 8))
        {
            node = *TreeRight(node);
            while (!TreeLeafLink(node, 0))
            {
                node = *TreeLeft(node);
            }
            return node;
        }
        while (!TreeRootOrHead(node) && node == *TreeRight(*TreeParent(node)))
        {
            node = *TreeParent(node);
        }
        return *TreeParent(node);
    }

    // MSVC's _Dec, the mirror; the head (end) goes to the rightmost node.
    private static unsafe byte* TreeDecrement(byte* node)
    {
        if (!TreeLeafLink(node, 0))
        {
            node = *TreeLeft(node);
            while (!TreeLeafLink(node, 8))
            {
                node = *TreeRight(node);
            }
            return node;
        }
        // With no left child to descend, this is the head (or begin, which has no predecessor).
        if (TreeRootOrHead(node))
        {
            return *TreeRight(node);
        }
        while (!TreeRootOrHead(node) && node == *TreeLeft(*TreeParent(node)))
        {
            node = *TreeParent(node);
        }
        return *TreeParent(node);
    }

    private static unsafe bool StringKeyLess(byte* left, byte* right) => StringCompare((std.NarrowString*)left, (std.NarrowString*)right) < 0;

    private static unsafe bool NumberKeyLess(byte* left, byte* right) => *(uint*)left < *(uint*)right;

    // The first node whose key is not less than key (_Lbound), or with upper the first greater
    // (_Ubound); the head when there is none.
    private static unsafe byte* TreeBound(void* tree, byte* key, bool upper, delegate*<byte*, byte*, bool> less)
    {
        byte* head = *(byte**)((byte*)tree + 4);
        byte* where = head;
        byte* node = *TreeParent(head);
        while (node != head)
        {
            if (upper ? less(key, node + 12) : !less(node + 12, key))
            {
                where = node;
                node = *TreeLeft(node);
            }
            else
            {
                node = *TreeRight(node);
            }
        }
        return where;
    }

    // find: the lower bound when its key is equal, else the head.
    private static unsafe byte* TreeFind(void* tree, std.NarrowString* key)
    {
        byte* head = *(byte**)((byte*)tree + 4);
        byte* where = TreeBound(tree, (byte*)key, false, &StringKeyLess);
        return where == head || StringKeyLess((byte*)key, where + 12) ? head : where;
    }

    // _Buynode: a new red node whose links all point at the head; the caller builds its value.
    private static unsafe byte* TreeNewNode(void* tree, byte* node, int colour)
    {
        byte* head = *(byte**)((byte*)tree + 4);
        *TreeLeft(node) = head;
        *TreeParent(node) = head;
        *TreeRight(node) = head;
        node[colour] = 0;
        node[colour + 1] = 0;
        return node;
    }

    private static unsafe void TreeRotate(byte* head, byte* where, int toward, int away)
    {
        byte* node = *(byte**)(where + away);
        byte* child = *(byte**)(node + toward);
        *(byte**)(where + away) = child;
        if (child != head)
        {
            *TreeParent(child) = where;
        }
        byte* parent = *TreeParent(where);
        *TreeParent(node) = parent;
        if (where == *TreeParent(head))
        {
            *TreeParent(head) = node;
        }
        else if (where == *TreeLeft(parent))
        {
            *TreeLeft(parent) = node;
        }
        else
        {
            *TreeRight(parent) = node;
        }
        *(byte**)(node + toward) = where;
        *TreeParent(where) = node;
    }

    // MSVC's _Linsert and _Insert: finds the leaf for the built node (after equal keys, or before
    // them when leftish), links and counts it, then restores the red-black rules. Unless multi, a
    // key already present frees the node (its string at +stringAt of the value) and the result is
    // (that node, false); else (the new node, true).
    private static unsafe void TreeInsert(void* tree, void* result, byte* node, bool leftish, bool multi, int colour, int stringAt, delegate*<byte*, byte*, bool> less)
    {
        byte* head = *(byte**)((byte*)tree + 4);
        byte* where = head;
        bool addLeft = true;
        for (byte* at = *TreeParent(head); at != head; at = addLeft ? *TreeLeft(at) : *TreeRight(at))
        {
            where = at;
            addLeft = leftish ? !less(at + 12, node + 12) : less(node + 12, at + 12);
        }

        if (!multi && !(addLeft && where == *TreeLeft(head)))
        {
            // Unique keys: the node goes in only if the one before its place is less.
            byte* before = addLeft ? TreeDecrement(where) : where;
            if (!less(before + 12, node + 12))
            {
                DestroyString((std.NarrowString*)(node + 12 + stringAt));
                delete(node);
                *(byte**)result = before;
                *((bool*)result + 4) = false;
                return;
            }
        }

        *(uint*)((byte*)tree + 8) += 1;
        *TreeParent(node) = where;
        if (where == head)
        {
            *TreeParent(head) = node;
            *TreeLeft(head) = node;
            *TreeRight(head) = node;
        }
        else if (addLeft)
        {
            *TreeLeft(where) = node;
            if (where == *TreeLeft(head))
            {
                *TreeLeft(head) = node;
            }
        }
        else
        {
            *TreeRight(where) = node;
            if (where == *TreeRight(head))
            {
                *TreeRight(head) = node;
            }
        }

        // A red node under a red parent: a red uncle turns both black and the grandparent red, and
        // the fault moves up; a black one is cured by one or two rotations.
        for (byte* at = node; (*TreeParent(at))[colour] == 0;)
        {
            byte* parent = *TreeParent(at);
            byte* grand = *TreeParent(parent);
            int near = parent == *TreeLeft(grand) ? 0 : 8;
            int far = 8 - near;
            byte* uncle = *(byte**)(grand + far);
            if (uncle[colour] == 0)
            {
                parent[colour] = 1;
                uncle[colour] = 1;
                grand[colour] = 0;
                at = grand;
            }
            else
            {
                if (at == *(byte**)(parent + far))
                {
                    at = parent;
                    TreeRotate(head, at, near, far);
                }
                (*TreeParent(at))[colour] = 1;
                grand = *TreeParent(*TreeParent(at));
                grand[colour] = 0;
                TreeRotate(head, grand, far, near);
            }
        }
        (*TreeParent(head))[colour] = 1;

        *(byte**)result = node;
        *((bool*)result + 4) = true;
    }

    // Frees the nodes under node as EraseSubtree does: recursion to the right, a loop to the left.
    private static unsafe void TreeErase(byte* head, byte* node, int stringAt)
    {
        while (node != head)
        {
            TreeErase(head, *TreeRight(node), stringAt);
            byte* left = *TreeLeft(node);
            DestroyString((std.NarrowString*)(node + 12 + stringAt));
            delete(node);
            node = left;
        }
    }

    // The tree's destructor: every node, then the head.
    private static unsafe void TreeDestroy(void* tree, int stringAt)
    {
        byte* head = *(byte**)((byte*)tree + 4);
        TreeErase(head, *TreeParent(head), stringAt);
        delete(head);
    }

    // set<string>
    internal static unsafe std.StringSetRange* StringSetBounds(std.StringSetTree* c, std.StringSetRange* d, std.NarrowString* _Keyval)
    {
        ((byte**)d)[0] = TreeBound(c, (byte*)_Keyval, false, &StringKeyLess);
        ((byte**)d)[1] = TreeBound(c, (byte*)_Keyval, true, &StringKeyLess);
        return d;
    }

    internal static unsafe std.StringSetInsertResult* StringSetInsertNode(std.StringSetTree* c, std.StringSetInsertResult* d, std.fs._Node* _Newnode, bool _Leftish)
    {
        TreeInsert(c, d, (byte*)_Newnode, _Leftish, false, 40, 0, &StringKeyLess);
        return d;
    }

    internal static unsafe std.fs._Node* StringSetBuyNode(std.StringSetContainer* c, std.NarrowString* _Val)
    {
        std.fs._Node* node = (std.fs._Node*)TreeNewNode(c, (byte*)NodeAllocate((std.StringSetNodeAllocator*)c, 1u), 40);
        std.NarrowString* value = NodeValue(node);
        *(int*)((byte*)value + 20) = 15;
        *(int*)((byte*)value + 16) = 0;
        *(sbyte*)value = 0;
        StringAssign(value, _Val);
        return node;
    }

    internal static unsafe std.fs._Node* StringSetBuyNode(std.StringSetContainer* c, NativeArrays.CharArray8192* _Val)
    {
        std.fs._Node* node = (std.fs._Node*)TreeNewNode(c, (byte*)NodeAllocate((std.StringSetNodeAllocator*)c, 1u), 40);
        ConstructString(null, NodeValue(node), _Val);
        return node;
    }

    internal static unsafe std.StringSetUncheckedIterator* IncrementIterator(std.StringSetUncheckedIterator* c)
    {
        *(byte**)c = TreeIncrement(*(byte**)c);
        return c;
    }

    internal static unsafe std.StringSetUncheckedIterator* DecrementIterator(std.StringSetUncheckedIterator* c)
    {
        *(byte**)c = TreeDecrement(*(byte**)c);
        return c;
    }

    // FOMsg's multimap of uint to string
    internal static unsafe void* MessageMapLowerBoundNode(std.MessageMapTree* c, uint* _Keyval) => TreeBound(c, (byte*)_Keyval, false, &NumberKeyLess);

    internal static unsafe void* MessageMapUpperBoundNode(std.MessageMapTree* c, uint* _Keyval) => TreeBound(c, (byte*)_Keyval, true, &NumberKeyLess);

    internal static unsafe std.MessageMapUncheckedIterator* IncrementIterator(std.MessageMapUncheckedIterator* c)
    {
        *(byte**)c = TreeIncrement(*(byte**)c);
        return c;
    }

    internal static unsafe std.MessageMapInsertResult* MessageMapInsertNode(std.MessageMapTree* c, std.MessageMapInsertResult* d, void* _Newnode, bool _Leftish)
    {
        TreeInsert(c, d, (byte*)_Newnode, _Leftish, true, 44, 4, &NumberKeyLess);
        return d;
    }

    internal static unsafe void* MessageMapBuyNode(std.MessageMapContainer* c, std.NumberStringPair* _Val)
    {
        byte* node = TreeNewNode(c, (byte*)@new(48u), 44);
        AllocatorConstruct(null, (std.NumberStringPair*)(node + 12), _Val);
        return node;
    }

    internal static unsafe void DestroyTree(std.MessageMapTree* c) => TreeDestroy(c, 4);

    // FalloutDatFile's and ZipFile's indexes
    internal static unsafe void* DatIndexFindNode(std.DatIndexTree* c, std.NarrowString* _Keyval) => TreeFind(c, _Keyval);

    internal static unsafe void* ZipIndexFindNode(std.ZipIndexTree* c, std.NarrowString* _Keyval) => TreeFind(c, _Keyval);

    internal static unsafe std.DatIndexUncheckedIterator* IncrementIterator(std.DatIndexUncheckedIterator* c)
    {
        *(byte**)c = TreeIncrement(*(byte**)c);
        return c;
    }

    internal static unsafe std.ZipIndexUncheckedIterator* IncrementIterator(std.ZipIndexUncheckedIterator* c)
    {
        *(byte**)c = TreeIncrement(*(byte**)c);
        return c;
    }

    internal static unsafe void DestroyTree(std.DatIndexTree* c) => TreeDestroy(c, 0);

    internal static unsafe void DestroyTree(std.ZipIndexTree* c) => TreeDestroy(c, 0);

    // the template variables' name map
    internal static unsafe std.NameMapConstIterator* IncrementIterator(std.NameMapConstIterator* c)
    {
        *(byte**)c = TreeIncrement(*(byte**)c);
        return c;
    }

    // InsertPair's map of uint to string, unique keys
    internal static unsafe std.NumberMapInsertResult* NumberMapInsertNode(std.NumberMapTree* c, std.NumberMapInsertResult* d, void* _Newnode, bool _Leftish)
    {
        TreeInsert(c, d, (byte*)_Newnode, _Leftish, false, 44, 4, &NumberKeyLess);
        return d;
    }

    internal static unsafe void* NumberMapBuyNode(std.NumberMapContainer* c, std.NumberCStringPair* _Val)
    {
        byte* node = TreeNewNode(c, (byte*)@new(48u), 44);
        AllocatorConstruct(null, (std.NumberStringPair*)(node + 12), _Val);
        return node;
    }

    // vector<TemplateVar*>::_Reserve: room for _Count more, the capacity grown as VectorGrowTo says.
    internal static unsafe void VarListReserve(std.TemplateVarVector* c, uint _Count)
    {
        uint size = (uint)(*(int*)((byte*)c + 4) - *(int*)c >> 2);
        if (VectorMaxSize(c) - _Count < size)
        {
            throw new System.ArgumentException("vector<T> too long");
        }
        size += _Count;
        if (size <= VectorCapacity(c))
        {
            return;
        }
        uint capacity = VectorGrowTo(c, size);
        TemplateVar** first = *(TemplateVar***)c;
        TemplateVar** last = *(TemplateVar***)((byte*)c + 4);
        TemplateVar** buffer = TemplateVarAllocate(null, capacity);
        UninitializedCopyTemplateVars(first, last, buffer, null);
        if (first != null)
        {
            TemplateVarDeallocate(null, first, 0u);
        }
        *(TemplateVar***)((byte*)c + 8) = buffer + capacity;
        *(TemplateVar***)((byte*)c + 4) = buffer + (last - first);
        *(TemplateVar***)c = buffer;
    }

    // The bases that dgt and DestroyWd hand on to hold no storage of their own (their derived
    // destructors free it), as the files' other base destructors (ceh, DestroyWh) show.
    internal static unsafe void dht(std.qo* c)
    {
    }

    internal static unsafe void eea(std.we* c)
    {
    }
}
