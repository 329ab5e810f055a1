internal partial class Module1
{
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.TemplateVarAllocator* ConstructTemplateVarAllocator(std.TemplateVarAllocator* self, std.TemplateVarAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// Frees the block whose address is stored in the container's int at offset 4; the field itself
    /// still holds the freed address afterward, so it must not be used again.
    /// </summary>
    internal static unsafe void FreeNameMapHead(std.NameMapContainer* self)
    {
        delete((void*)*(int*)((nint)self + 4));
    }

    /// <summary>
    /// Writes nothing into the allocator and returns self unchanged.
    /// </summary>
    internal static unsafe std.NameMapEntryAllocator* ConstructNameMapAllocator(std.NameMapEntryAllocator* self)
    {
        return self;
    }

    /// <summary>
    /// Capacity in elements is the end-of-storage pointer at offset 8 minus the first-slot pointer
    /// at offset 0, shifted right by 2 because each slot is a 4-byte pointer. Example: first 0x1000
    /// and end 0x1020 give 0x20 &gt;&gt; 2 = 8 slots.
    /// </summary>
    internal static unsafe uint VectorCapacity(std.TemplateVarVector* self)
    {
        return (uint)(*(int*)((nint)self + 8) - *(int*)self >> 2);
    }

    /// <summary>
    /// 1073741823 slots of 4 bytes make 4294967292 bytes, the largest slot count whose byte size
    /// still fits in 32 bits; VectorGrowTo caps growth at the same limit.
    /// </summary>
    internal static unsafe uint VectorMaxSize(std.TemplateVarVector* self)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Empty because the slots hold raw pointers: destroying a range needs no per-element work, and
    /// the TemplateVar objects pointed to are not freed here.
    /// </summary>
    internal static unsafe void VectorDestroy(std.TemplateVarVector* self, TemplateVar** _First, TemplateVar** _Last)
    {
    }

    /// <summary>
    /// Proposes a new capacity by growing the current one by half, unless that would pass
    /// 1073741823, and never returns less than _Count.
    /// </summary>
    internal static unsafe uint VectorGrowTo(std.TemplateVarVector* self, uint _Count)
    {
        uint grown;
        uint capacity = (uint)(*(int*)((nint)self + 8) - *(int*)self >> 2);
        uint half = capacity >> 1;
        // Written as a subtraction so the test cannot overflow; half + capacity is formed only
        // once it is known to stay within the limit.
        if (1073741823u - half < capacity)
        {
            // The overflow case yields 0, which forces the next test to pick _Count exactly.
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }
        uint newCapacity = grown;
        // Example: capacity 8 gives half 4 and grown 12; _Count 5 keeps 12, while _Count 20 raises
        // it to 20. Capacity 0 gives grown 0, so the first growth is always exactly _Count.
        if (grown < _Count)
        {
            newCapacity = _Count;
        }
        return newCapacity;
    }

    /// <summary>
    /// Frees the whole block at _Ptr; count is not consulted.
    /// </summary>
    internal static unsafe void TemplateVarDeallocate(std.TemplateVarAllocator* self, TemplateVar** _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// The end position is the tree's head node, read from offset 4, and a position stores only
    /// that node pointer in its first int.
    /// </summary>
    internal static unsafe std.NameMapPosition* NameMapEnd(std.NameMapTree* self, std.NameMapPosition* result)
    {
        *(int*)result = *(int*)((nint)self + 4);
        return result;
    }

    /// <summary>
    /// Copy form of the allocator constructor; other is never read.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.NameMapEntryAllocator* ConstructNameMapAllocator(std.NameMapEntryAllocator* self, std.NameMapEntryAllocator* other)
    {
        return self;
    }

    /// <summary>
    /// Frees a single node block; count is ignored.
    /// </summary>
    internal static unsafe void NodeDeallocate(std.NameMapNodeAllocator* self, std.NameMapTreeVal._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Moves by _Off pointer slots. _Off is shifted left by 2 to get bytes, so _Off 3 adds 12 and a
    /// negative _Off moves back.
    /// </summary>
    internal static unsafe std.TemplateVarIterator* AdvanceIterator(std.TemplateVarIterator* self, int _Off)
    {
        *(int*)self += _Off << 2;
        return self;
    }

    /// <summary>
    /// Passes _Count through to AllocateTemplateVars with a second argument of 0.
    /// </summary>
    internal static unsafe TemplateVar** TemplateVarAllocate(std.TemplateVarAllocator* self, uint _Count)
    {
        return Module1.AllocateTemplateVars(_Count, 0);
    }

    /// <summary>
    /// Uses the same 1073741823 limit as VectorMaxSize, so the allocator and the vector agree on
    /// the largest request.
    /// </summary>
    internal static unsafe uint TemplateVarMaxSize(std.TemplateVarAllocator* self)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Reads the head node pointer from offset 4 of the tree. NameMapRoot and NameMapRightmost
    /// reach the head through the same field.
    /// </summary>
    internal static unsafe std.NameMapTreeVal._Node** NameMapHead(std.NameMapTree* self)
    {
        return (std.NameMapTreeVal._Node**)*(int*)((nint)self + 4);
    }

    /// <summary>
    /// Node layout used by these accessors: left link at 0, parent at 4, right at 8, the
    /// NameMapEntry at 12, a color byte at 44 and a nil-marker byte at 45. The address is returned
    /// so callers can write the byte as well as read it.
    /// </summary>
    internal static unsafe sbyte* NodeColor(std.NameMapTreeVal._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 44);
    }

    /// <summary>
    /// A nonzero byte here marks a nil node; EraseSubtree stops when it reaches one.
    /// </summary>
    internal static unsafe sbyte* NodeIsNil(std.NameMapTreeVal._Node* _Pnode)
    {
        return (sbyte*)((nint)_Pnode + 45);
    }

    /// <summary>
    /// The left link is the node's first field, so the node pointer itself is the address of that
    /// link.
    /// </summary>
    internal static unsafe std.NameMapTreeVal._Node** NodeLeft(std.NameMapTreeVal._Node* _Pnode)
    {
        return (std.NameMapTreeVal._Node**)_Pnode;
    }

    internal static unsafe std.NameMapTreeVal._Node** NodeParent(std.NameMapTreeVal._Node* _Pnode)
    {
        return (std.NameMapTreeVal._Node**)((nint)_Pnode + 4);
    }

    internal static unsafe std.NameMapTreeVal._Node** NodeRight(std.NameMapTreeVal._Node* _Pnode)
    {
        return (std.NameMapTreeVal._Node**)((nint)_Pnode + 8);
    }

    /// <summary>
    /// Stores nothing; the comparer and allocator arguments are not kept.
    /// </summary>
    internal static unsafe std.NameMapTreeVal* ConstructTreeVal(std.NameMapTreeVal* self, std.StringLess* _Parg, std.NameMapEntryAllocator* _Al)
    {
        return self;
    }

    /// <summary>
    /// Passes _Count through to AllocateNameMapNodes with a second argument of 0.
    /// </summary>
    internal static unsafe std.NameMapTreeVal._Node* NodeAllocate(std.NameMapNodeAllocator* self, uint _Count)
    {
        return Module1.AllocateNameMapNodes(_Count, 0);
    }

    /// <summary>
    /// Steps the same way as AdvanceIterator, one 4-byte slot per unit of _Off.
    /// </summary>
    internal static unsafe std.TemplateVarConstIterator* AdvanceConstIterator(std.TemplateVarConstIterator* self, int _Off)
    {
        *(int*)self += _Off << 2;
        return self;
    }

    /// <summary>
    /// Only the node pointer is stored; _Plist is dropped, so positions compare by node alone.
    /// </summary>
    internal static unsafe std.NameMapPosition* ConstructPosition(std.NameMapPosition* self, std.NameMapTreeVal._Node* _Pnode, std.NameMapContainer* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorEquals(std.NameMapIterator* self, std.NameMapIterator* _Right)
    {
        // Two iterators match only when their stored node pointers are identical, as with the head
        // node returned by NameMapEnd.
        return *(int*)self == *(int*)_Right;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IteratorNotEquals(std.NameMapIterator* self, std.NameMapIterator* _Right)
    {
        return *(int*)self != *(int*)_Right;
    }

    /// <summary>
    /// Frees every real node under _Rootnode, releasing each entry's string first. Right subtrees
    /// are handled by recursion and left links by the loop, so recursion depth follows right links
    /// only. A nil root frees nothing.
    /// </summary>
    internal static unsafe void EraseSubtree(std.NameMapTree* self, std.NameMapTreeVal._Node* _Rootnode)
    {
        std.NameMapTreeVal._Node* node = _Rootnode;
        if (*(sbyte*)((nint)_Rootnode + 45) == 0)
        {
            do
            {
                // The right side goes first, while this node's links are still readable.
                Module1.EraseSubtree(self, *(std.NameMapTreeVal._Node**)((nint)node + 8));
                // The left link is saved now because the node is freed before the next pass.
                node = *(std.NameMapTreeVal._Node**)node;
                std.NameMapEntry* entry = (std.NameMapEntry*)((nint)_Rootnode + 12);
                int* capacity = (int*)((nint)entry + 20);
                // A capacity of 16 or more means the entry's first int holds a separately
                // allocated buffer, which must be freed; smaller capacities keep the characters
                // inline.
                if (16u <= (uint)(*capacity))
                {
                    delete((void*)*(int*)entry);
                }
                *capacity = 15;
                *(int*)((nint)entry + 16) = 0;
                *(sbyte*)entry = 0;
                // The node's storage goes last, after its entry has been reset.
                delete((void*)_Rootnode);
                // The saved left child becomes the next root, and the loop ends when that child is
                // a nil node.
                _Rootnode = node;
            }
            while (*(sbyte*)((nint)node + 45) == 0);
        }
    }

    /// <summary>
    /// Returns the address of the head node's field at offset 8, which is the right-link slot in
    /// NodeRight's layout.
    /// </summary>
    internal static unsafe std.NameMapTreeVal._Node** NameMapRightmost(std.NameMapTree* self)
    {
        return (std.NameMapTreeVal._Node**)(*(int*)((nint)self + 4) + 8);
    }

    /// <summary>
    /// Returns the address of the head node's field at offset 4, which is the parent slot in
    /// NodeParent's layout.
    /// </summary>
    internal static unsafe std.NameMapTreeVal._Node** NameMapRoot(std.NameMapTree* self)
    {
        return (std.NameMapTreeVal._Node**)(*(int*)((nint)self + 4) + 4);
    }

    /// <summary>
    /// The entry lies inline at offset 12, directly after the three 4-byte links.
    /// </summary>
    internal static unsafe std.NameMapEntry* NodeValue(std.NameMapTreeVal._Node* _Pnode)
    {
        return (std.NameMapEntry*)((nint)_Pnode + 12);
    }

    internal static unsafe std.NameMapCompare* ConstructCompare(std.NameMapCompare* self, std.StringLess _Parg)
    {
        // Stores nothing; _Parg is not kept.
        return self;
    }

    /// <summary>
    /// Stores only the node pointer, exactly as ConstructPosition does.
    /// </summary>
    internal static unsafe std.NameMapIterator* ConstructIterator(std.NameMapIterator* self, std.NameMapTreeVal._Node* _Pnode, std.NameMapContainer* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe std.NameMapIterator* IncrementIterator(std.NameMapIterator* self)
    {
        // Forwards to the const overload by reinterpreting self; this works because both iterator
        // kinds keep only the node pointer in their first int.
        Module1.IncrementIterator((std.NameMapConstIterator*)self);
        return self;
    }

    internal static unsafe std.NameMapTreeVal._Node* IteratorNode(std.NameMapConstIterator* self)
    {
        // Returns the node pointer stored in the iterator's first int.
        return *(std.NameMapTreeVal._Node**)self;
    }

    internal static unsafe std.NameMapConstIterator* ConstructConstIterator(std.NameMapConstIterator* self, std.NameMapTreeVal._Node* _Pnode, std.NameMapContainer* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    internal static unsafe void CopyToBuffer(NativeArrays.CharArray2048* to, sbyte* from)
    {
        // The 2048-byte size of the destination array goes to strcpy_s as its limit.
        Module1.strcpy_s((sbyte*)to, 2048u, from);
    }

    internal static unsafe TemplateVar** PassTemplateVar(TemplateVar** _Val)
    {
        // Returns _Val unchanged.
        return _Val;
    }

    /// <summary>
    /// Copies the 4-byte pointer value from _Src into _Pdest when _Pdest is non-null; a null
    /// destination is skipped but still counts as constructed. The rollback in the finally block
    /// runs only if the copy throws, which the constructed flag records.
    /// </summary>
    internal static unsafe void ConstructTemplateVar(std.TemplateVarAllocator* _Alval, TemplateVar** _Pdest, TemplateVar** _Src)
    {
        TemplateVar** target = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*)_Pdest = *(int*)_Src;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Pdest);
            }
        }
    }

    internal static unsafe void ConstructTemplateVarInPlace(std.TemplateVarAllocator* _Alval, TemplateVar** _Pdest, TemplateVar** _Src)
    {
        // Works like ConstructTemplateVar; place and target both hold _Pdest.
        void* place = (void*)_Pdest;
        TemplateVar** target = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest != null)
            {
                *(int*)_Pdest = *(int*)_Src;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, place);
            }
        }
    }

    internal static unsafe TemplateVar** CopyTemplateVars(TemplateVar** _First, TemplateVar** _Last, TemplateVar** _Dest)
    {
        // The byte count is (_Last - _First) >> 2 slots times 4. Example: three pointers give 12
        // bytes. memmove tolerates overlapping ranges, and the result is the slot just past the
        // last one written, _Dest + 12 in the example.
        uint size = (uint)(int)(((nint)_Last - (nint)_First >> 2) * 4);
        memmove((void*)_Dest, (void*)_First, size);
        return (TemplateVar**)((int)size + (nint)_Dest);
    }

    internal static unsafe TemplateVar** VectorMoveTemplateVars(std.TemplateVarVector* self, TemplateVar** _First, TemplateVar** _Last, TemplateVar** _Ptr)
    {
        uint size = (uint)(int)(((nint)_Last - (nint)_First >> 2) * 4);
        // memmove returns its destination, so adding size yields one past the last moved slot.
        return (TemplateVar**)((nint)memmove((void*)_Ptr, (void*)_First, size) + (int)size);
    }

    /// <summary>
    /// Empty because raw pointer slots need no destruction.
    /// </summary>
    internal static unsafe void DestroyTemplateVars(TemplateVar** _First, TemplateVar** _Last, std.TemplateVarAllocator* _Al)
    {
    }

    internal static unsafe std.NameMapEntry* AddressOfEntry(std.NameMapEntry* _Val)
    {
        // Returns _Val unchanged.
        return _Val;
    }

    /// <summary>
    /// Resets the string at the start of the entry: inline characters or heap pointer at 0, length
    /// at 16, capacity at 20. An allocated buffer is freed, then capacity 15, length 0 and a zero
    /// first byte leave an empty inline string. A second call therefore frees nothing.
    /// </summary>
    internal static unsafe void DestroyEntryWith(std.NameMapEntryAllocator* _Alval, std.NameMapEntry* _Pdest)
    {
        int* capacity = (int*)((nint)_Pdest + 20);
        if (16u <= (uint)(*capacity))
        {
            delete((void*)*(int*)_Pdest);
        }
        *capacity = 15;
        *(int*)((nint)_Pdest + 16) = 0;
        *(sbyte*)_Pdest = 0;
    }

    internal static unsafe std.NameMapNodeAllocator* ConstructNodeAllocator(std.NameMapNodeAllocator* self, std.NameMapEntryAllocator* other)
    {
        // Stores nothing; other is never read.
        return self;
    }

    internal static unsafe void AllocatorConstruct(std.TemplateVarAllocator* self, TemplateVar** _Ptr, TemplateVar** _Val)
    {
        // The same guarded pointer copy as ConstructTemplateVar.
        void* place = (void*)_Ptr;
        TemplateVar** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, place);
            }
        }
    }

    /// <summary>
    /// Performs the same string reset as DestroyEntryWith.
    /// </summary>
    internal static unsafe void AllocatorDestroyEntry(std.NameMapEntryAllocator* self, std.NameMapEntry* _Ptr)
    {
        int* capacity = (int*)((nint)_Ptr + 20);
        if (16u <= (uint)(*capacity))
        {
            delete((void*)*(int*)_Ptr);
        }
        *capacity = 15;
        *(int*)((nint)_Ptr + 16) = 0;
        *(sbyte*)_Ptr = 0;
    }

    internal static unsafe TemplateVar** TemplateVarPointerCategory(TemplateVar** self)
    {
        // Always returns null, whatever self is.
        return null;
    }

    internal static unsafe std._Scalar_ptr_iterator_tag ScalarPointerCategory(TemplateVar** first, TemplateVar** second)
    {
        // Returns a default tag value of the type accepted by the CopyTemplateVars and
        // DestroyTemplateVars overloads that take std._Scalar_ptr_iterator_tag.
        std._Scalar_ptr_iterator_tag tag = default(std._Scalar_ptr_iterator_tag);
        return tag;
    }

    internal static unsafe TemplateVar** UncheckedTemplateVar(TemplateVar** _Arg)
    {
        // Returns _Arg unchanged.
        return _Arg;
    }

    internal static unsafe void AllocatorConstructInPlace(std.TemplateVarAllocator* self, TemplateVar** _Ptr, TemplateVar** _Val)
    {
        // The same guarded pointer copy as ConstructTemplateVar.
        TemplateVar** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }

    internal static unsafe TemplateVar** CheckedTemplateVar(TemplateVar** _Arg)
    {
        // Returns _Arg unchanged.
        return _Arg;
    }

    internal static unsafe TemplateVar** CopyTemplateVars(TemplateVar** _First, TemplateVar** _Last, TemplateVar** _Dest, std._Scalar_ptr_iterator_tag tag)
    {
        // The tag overload computes the same byte count and does the same memmove as the untagged
        // CopyTemplateVars.
        uint size = (uint)(int)(((nint)_Last - (nint)_First >> 2) * 4);
        memmove((void*)_Dest, (void*)_First, size);
        return (TemplateVar**)((int)size + (nint)_Dest);
    }

    internal static unsafe TemplateVar** UninitializedCopyTemplateVars(TemplateVar** _First, TemplateVar** _Last, TemplateVar** _Dest, std.TemplateVarAllocator* _Al)
    {
        // Pointers are plain 4-byte values, so copying their bytes into raw storage is enough to
        // create them.
        uint size = (uint)(int)(((nint)_Last - (nint)_First >> 2) * 4);
        return (TemplateVar**)((nint)memmove((void*)_Dest, (void*)_First, size) + (int)size);
    }

    /// <summary>
    /// Empty because raw pointer slots need no destruction.
    /// </summary>
    internal static unsafe void DestroyTemplateVars(TemplateVar** _First, TemplateVar** _Last, std.TemplateVarAllocator* _Al, std._Scalar_ptr_iterator_tag tag)
    {
    }

    internal static unsafe void ConstructPointer(TemplateVar** _Ptr, TemplateVar** _Val)
    {
        // The same guarded pointer copy as ConstructTemplateVar.
        void* place = (void*)_Ptr;
        TemplateVar** target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)target, place);
            }
        }
    }

    internal static unsafe void DestroyEntry(std.NameMapEntry* _Ptr)
    {
        // Performs the same string reset as DestroyEntryWith.
        int* capacity = (int*)((nint)_Ptr + 20);
        if (16u <= (uint)(*capacity))
        {
            delete((void*)*(int*)_Ptr);
        }
        *capacity = 15;
        *(int*)((nint)_Ptr + 16) = 0;
        *(sbyte*)_Ptr = 0;
    }

    internal static unsafe void* DeleteEntry(std.NameMapEntry* self, uint flags)
    {
        // Resets the string as DestroyEntry does. The return value is self whether or not it was
        // freed, so after a freeing call the result must not be dereferenced.
        int* capacity = (int*)((nint)self + 20);
        if (16u <= (uint)(*capacity))
        {
            delete((void*)*(int*)self);
        }
        *capacity = 15;
        *(int*)((nint)self + 16) = 0;
        *(sbyte*)self = 0;
        // Bit 0 of flags also frees the entry's own storage.
        if ((flags & 1u) != 0u)
        {
            delete((void*)self);
        }
        return (void*)self;
    }

    internal static unsafe void EntryDestructor(std.NameMapEntry* self)
    {
        // Performs the same string reset as DestroyEntryWith.
        int* capacity = (int*)((nint)self + 20);
        if (16u <= (uint)(*capacity))
        {
            delete((void*)*(int*)self);
        }
        *capacity = 15;
        *(int*)((nint)self + 16) = 0;
        *(sbyte*)self = 0;
    }

    internal static unsafe void StringDestructor(std.NarrowString* self)
    {
        // Applies the same reset to a bare string: its buffer is freed only at capacity 16 or
        // more, and it is left empty and inline.
        int* capacity = (int*)((nint)self + 20);
        if (16u <= (uint)(*capacity))
        {
            delete((void*)*(int*)self);
        }
        *capacity = 15;
        *(int*)((nint)self + 16) = 0;
        *(sbyte*)self = 0;
    }

    /// <summary>
    /// Writes the same pointer value into _Count consecutive 4-byte slots starting at _Dest; a
    /// _Count of 0 writes nothing. Example: _Count 3 fills _Dest, _Dest + 4 and _Dest + 8.
    /// </summary>
    internal static unsafe void FillTemplateVars(TemplateVar** _Dest, uint _Count, TemplateVar** _Val)
    {
        if (0u < _Count)
        {
            do
            {
                *(int*)_Dest = *(int*)_Val;
                _Count = _Count - 1u;
                _Dest = (TemplateVar**)((nint)_Dest + 4);
            }
            while (_Count > 0u);
        }
    }

    internal static unsafe TemplateVar** UninitializedCopyTemplateVarsScalar(TemplateVar** _First, TemplateVar** _Last, TemplateVar** _Dest, std.TemplateVarAllocator* allocator, TemplateVar** valueType, std._Scalar_ptr_iterator_tag tag)
    {
        uint size = (uint)(int)(((nint)_Last - (nint)_First >> 2) * 4);
        // Does the same memmove copy as UninitializedCopyTemplateVars; allocator, valueType and
        // tag are not read.
        return (TemplateVar**)((nint)memmove((void*)_Dest, (void*)_First, size) + (int)size);
    }

    internal static unsafe int GetLzssLength(CunLZSS* self)
    {
        // Returns the int stored at offset 20 of the object.
        return *(int*)((nint)self + 20);
    }

    /// <summary>
    /// Inflates up to toRead bytes of one compressed entry into buf and stores the count produced
    /// in *read. The zlib z_stream sits at offset 32, so next_in is at 32, avail_in at 36, next_out
    /// at 44, avail_out at 48 and total_out at 52. Offset 28 tracks the uncompressed position and
    /// offset 12 its limit.
    /// </summary>
    internal static unsafe int PackedFileRead(C_Z_PackedFile* self, void* buf, int toRead, int* read)
    {
        int status = 0;
        // A null buf returns 0 without writing *read.
        if (buf == null)
        {
            return 0;
        }
        // When toRead is 0 or the position has reached the limit at offset 12, the code skips to
        // the end, sets *read to 0 and returns 1.
        if (toRead != 0 && *(int*)((nint)self + 28) < *(int*)((nint)self + 12))
        {
            // The 262144-byte input buffer is created on first use and kept at offset 20 for later
            // calls.
            if (*(int*)((nint)self + 20) == 0)
            {
                *(int*)((nint)self + 20) = NewArray(262144u);
            }
            *(int*)((nint)self + 44) = (int)buf;
            *(int*)((nint)self + 48) = toRead;
            // total_out before this call; subtracting it afterward gives the bytes this call
            // produced.
            int startTotal = *(int*)((nint)self + 52);
            // Budget of compressed bytes still to fetch: the entry's end (+8 start, +24 size) less
            // the file's current position. Each chunk read is subtracted from it.
            int remaining = *(int*)((nint)self + 24) + *(int*)((nint)self + 8) - (int)SetFilePointer((void*)*(int*)((nint)self + 4), 0, 0, 1);
            if (*(int*)((nint)self + 48) != 0)
            {
                while (status == 0)
                {
                    // Refills only when inflate has used up all input and compressed bytes of the
                    // entry remain, so input left over from an earlier call is consumed first.
                    if (*(int*)((nint)self + 36) == 0 && remaining > 0)
                    {
                        // next_in is pointed back at the start of the buffer before the refill.
                        uint buffer = (uint)(*(int*)((nint)self + 20));
                        *(int*)((nint)self + 32) = (int)buffer;
                        int chunk;
                        // Each chunk is capped at the buffer size: remaining 300000 reads 262144
                        // now and 37856 on the next refill.
                        if (remaining > 262144)
                        {
                            chunk = 262144;
                        }
                        else
                        {
                            chunk = remaining;
                        }
                        FileRead(*(int*)((nint)self + 4), buffer, (uint)chunk, (uint*)((nint)self + 36));
                        // Subtracts what FileRead reported into avail_in, so a short read is
                        // accounted for.
                        remaining -= *(int*)((nint)self + 36);
                    }
                    int totalBefore = *(int*)((nint)self + 52);
                    // Flush mode 0 is Z_NO_FLUSH; inflate advances next_in and next_out and
                    // updates avail_in, avail_out and total_out.
                    status = inflate((z_stream_s*)((nint)self + 32), 0);
                    // Stops when inflate produced nothing and no compressed bytes are left, so a
                    // truncated entry cannot loop forever.
                    if (totalBefore == *(int*)((nint)self + 52) && remaining <= 0)
                    {
                        break;
                    }
                    // Stops once buf is full, with avail_out at 0; a nonzero status ends the loop
                    // through the while test instead.
                    if (*(int*)((nint)self + 48) == 0)
                    {
                        break;
                    }
                }
            }
            int produced = *(int*)((nint)self + 52) - startTotal;
            *read = produced;
            *(int*)((nint)self + 28) = *(int*)((nint)self + 28) + produced;
            int position = *(int*)((nint)self + 28);
            // A call that produces nothing lowers the limit at offset 12 to the current position,
            // so later calls take the early path and report 0 bytes.
            if (*read == 0)
            {
                *(int*)((nint)self + 12) = position;
            }
            int result;

            // Statuses 0 and 1 are zlib's Z_OK and Z_STREAM_END and give 1; any other status, such
            // as an error code, gives 0.
            switch (status)
            {
                case 0:
                case 1:
                    result = 1;
                    break;
                default:
                    result = 0;
                    break;
            }
            return result;
        }
        *read = 0;
        return 1;
    }

    /// <summary>
    /// Binary search for the block holding pos, returning its index or -1. Entries are 8 bytes with
    /// the start in the first int. A block ends where the next entry starts, so the entry after
    /// middle must be readable. Example: starts 0, 100, 250 with count 2; pos 120 comes to middle 1
    /// and 100 &lt;= 120 &lt; 250, so the result is 1.
    /// </summary>
    internal static unsafe int findIndex(int pos, block* blocks, int count)
    {
        // A negative pos or a null blocks pointer returns -1 without reading any entry.
        if (pos >= 0 && blocks != null)
        {
            int middle;
            int low = 0;
            // count blocks: entry count is only the end of the last one.
            int high = count - 1;
            int found = -1;
            int start;
            int previousHigh;
            int previousLow;
            // Example with starts 0, 100 and 250, count 2 and pos 300: middle 0 moves low to 1,
            // middle 1 moves low to 2, which passes the previous high of 1, so the loop ends and
            // -1 is returned.
            do
            {
                middle = (high + low) / 2;
                previousLow = low;
                previousHigh = high;
                // The start of the middle block; the next entry's start, at +8, is its exclusive
                // end.
                start = *(int*)(middle * 8 + (nint)blocks);
                if (start <= pos && pos < *(int*)(middle * 8 + (nint)blocks + 8))
                {
                    found = middle;
                }
                // On a hit neither branch below changes low or high, and the found test in the
                // while condition ends the loop.
                if (pos < start)
                {
                    high = middle - 1;
                }
                else if (pos >= *(int*)(middle * 8 + (nint)blocks + 8))
                {
                    low = middle + 1;
                    // Stops the search if low would move below its value from the previous pass.
                    if (low < previousLow)
                    {
                        break;
                    }
                }
            }
            while (low <= previousHigh && high >= previousLow && high <= previousHigh && found == -1);
            return found;
        }
        return -1;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInDllMain()
    {
        int result;
        // uint.MaxValue in __native_dllmain_reason means no DllMain call is in progress; any other
        // value, including 0, counts as inside.
        if (__native_dllmain_reason == uint.MaxValue)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInProcessAttach()
    {
        // A reason of 1 is DLL_PROCESS_ATTACH.
        return __native_dllmain_reason == 1u;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInProcessDetach()
    {
        // A reason of 0 is DLL_PROCESS_DETACH.
        return __native_dllmain_reason == 0u;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsInVcclrit()
    {
        int result;
        // Uses the same uint.MaxValue sentinel as IsInDllMain, applied to __native_vcclrit_reason.
        if (__native_vcclrit_reason == uint.MaxValue)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode()
    {
        // Managed code is allowed outside DllMain, or whenever __native_vcclrit_reason is set;
        // inside DllMain without it, any reason other than process attach (1) or detach (0) allows
        // it.
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    internal static void ThrowNestedModuleLoadException(System.Exception innerException, System.Exception nestedException)
    {
        // Wraps both exceptions so the primary load failure is kept when cleanup itself throws.
        throw new CrtImplementationDetails.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    internal static void ThrowModuleLoadException(string errorMessage)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage);
    }

    internal static void ThrowModuleLoadException(string errorMessage, System.Exception innerException)
    {
        throw new CrtImplementationDetails.ModuleLoadException(errorMessage, innerException);
    }

    internal static void RegisterModuleUninitializer(System.EventHandler handler)
    {
        // InitializeUninitializer uses this method to register DomainUnload.
        CrtImplementationDetails.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    [System.Security.SecuritySafeCritical]
    internal unsafe static System.Guid FromGuid(_GUID* guid)
    {
        // Unpacks the native GUID layout: a 4-byte Data1, 2-byte fields at offsets 4 and 6, then
        // eight single bytes at 8 through 15, in the order the System.Guid constructor takes them.
        return new System.Guid((uint)(*(int*)guid), *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }

    [System.Security.SecuritySafeCritical]
    internal unsafe static int KeepAliveCallback(void* cookie)
    {
        // The cookie is ignored, and the method always returns 0.
        System.GC.KeepAlive(2147483647);
        return 0;
    }

    [System.Security.SecuritySafeCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsInitialization()
    {
        bool result;
        // && binds tighter than ||: the per-process initializers not yet run, or the native ones
        // while native start-up is still uninitialized.
        if (HasPerProcessInitializers() && !InitializedPerProcess || HasNativeInitializers() && !InitializedNative && __native_startup_state == __enative_startup_state.__uninitialized)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool NeedsUninitialization()
    {
        // Returns DefaultDomainEntered unchanged.
        return DefaultDomainEntered;
    }

    internal static void ClearInitializedFlag()
    {
        // DomainUnload runs its body only while Initialized is non-zero, so clearing it makes
        // later unload events do nothing.
        Initialized = 0;
    }

    internal static void ClearUninitializedFlag()
    {
        // Clearing this lets the Interlocked.Exchange in DomainUnload succeed once more.
        Uninitialized = 0;
    }

    internal static void ClearPerAppDomainFlag()
    {
        InitializedPerAppDomain = false;
    }

    internal static void ResetNativeProgress()
    {
        // Returns the native stage to NotStarted; the per-process, per-appdomain and vtables
        // resets below do the same for their own stages.
        NativeProgress = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetPerProcessProgress()
    {
        PerProcessProgress = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetPerAppDomainProgress()
    {
        PerAppDomainProgress = CrtImplementationDetails.Progress.State.NotStarted;
    }

    internal static void ResetVtablesProgress()
    {
        VtablesProgress = CrtImplementationDetails.Progress.State.NotStarted;
    }

    [System.Security.SecurityCritical]
    internal unsafe static void InitializeDefaultAppDomain(CrtImplementationDetails.LanguageSupport* self)
    {
        // The message is set before the stage runs, so if DefaultDomainInitialize throws,
        // GcRootValue(self) reports this text.
        Module1.GcRootAssign((GcRootString*)self, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        Module1.DefaultDomainInitialize();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void InitializeUninitializer(CrtImplementationDetails.LanguageSupport* self)
    {
        Module1.GcRootAssign((GcRootString*)self, "The C++ module failed to load during registration for the unload events.\n");
        // Registering DomainUnload here lets it pair its LoadCount decrement with the increment in
        // InitializeLanguageSupport.
        Module1.RegisterModuleUninitializer(new System.EventHandler(Module1.DomainUnload));
    }

    [System.Security.SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    [System.Security.SecurityCritical]
    internal unsafe static int UninitializeDefaultDomain(void* cookie)
    {
        // _cexit and the state's reset run only when NativeStartedHere is set, and they clear
        // it, so they run at most once per set.
        _exit_callback();
        // InitializedPerProcess and InitializedNative are cleared whether or not native start-up
        // happened here, so NeedsInitialization afterward treats existing initializers as not yet
        // run.
        InitializedPerProcess = false;
        if (NativeStartedHere)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            NativeStartedHere = false;
        }
        InitializedNative = false;
        // Always returns 0, whatever the cookie.
        return 0;
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Runtime.ConstrainedExecution.PrePrepareMethod]
    [System.Security.SecurityCritical]
    internal static void DomainUnload(object source, System.EventArgs arguments)
    {
        // The Exchange lets only the first unload run this body, and only once Initialized is
        // non-zero.
        if (Initialized != 0 && System.Threading.Interlocked.Exchange(ref Uninitialized, 1) == 0)
        {
            // Only the call that brings LoadCount to zero runs DefaultDomainUninitialize, after
            // the exit callbacks.
            bool lastReference = System.Threading.Interlocked.Decrement(ref LoadCount) == 0;
            Module1.RunAppExitCallback();
            if (lastReference)
            {
                Module1.DefaultDomainUninitialize();
            }
        }
    }

    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void Cleanup(CrtImplementationDetails.LanguageSupport* self, System.Exception innerException)
    {
        // Follows the same decrement and exit-callback sequence as DomainUnload, for a load that
        // failed. Anything thrown here is rethrown as a nested load exception that still carries
        // innerException; the untyped catch covers throws that are not System.Exception and passes
        // null.
        try
        {
            bool lastReference = System.Threading.Interlocked.Decrement(ref LoadCount) == 0;
            Module1.RunAppExitCallback();
            if (lastReference)
            {
                Module1.DefaultDomainUninitialize();
            }
        }
        catch (System.Exception nestedException)
        {
            Module1.ThrowNestedModuleLoadException(innerException, nestedException);
        }
        catch
        {
            Module1.ThrowNestedModuleLoadException(innerException, null);
        }
    }

    [System.Security.SecurityCritical]
    internal unsafe static CrtImplementationDetails.LanguageSupport* ConstructLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
    {
        Module1.GcRootConstruct((GcRootString*)self);
        return self;
    }

    [System.Security.SecurityCritical]
    internal unsafe static void DestructLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
    {
        Module1.GcRootDestruct((GcRootString*)self);
    }

    [System.Security.SecurityCritical]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void InitializeLanguageSupport(CrtImplementationDetails.LanguageSupport* self)
    {
        // counted records whether LoadCount was incremented, so Cleanup decrements it only when it
        // was.
        bool counted = false;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The default message; later stages may overwrite it through GcRootAssign, and the
            // catch reports whichever text was set last.
            Module1.GcRootAssign((GcRootString*)self, "The C++ module failed to load.\n");
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in a finally inside a constrained region, so a thread abort
            // cannot fall between the increment and setting counted.
            try
            {
            }
            finally
            {
                System.Threading.Interlocked.Increment(ref LoadCount);
                counted = true;
            }
            Module1.InitializeLanguageSupportStages(self);
        }
        catch (System.Exception innerException)
        {
            if (counted)
            {
                Module1.Cleanup(self, innerException);
            }
            // ThrowModuleLoadException always throws, so a failed load never returns normally from
            // here.
            Module1.ThrowModuleLoadException(Module1.GcRootValue((GcRootString*)self), innerException);
        }
        catch
        {
            if (counted)
            {
                Module1.Cleanup(self, null);
            }
            Module1.ThrowModuleLoadException(Module1.GcRootValue((GcRootString*)self), null);
        }
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal unsafe static GcRootString* GcRootConstruct(GcRootString* self)
    {
        // Allocates a GCHandle with no target and stores its handle value in the first int of
        // self; GcRootDestruct must free it later.
        System.IntPtr handle = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)self = (int)handle.ToPointer();
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static void GcRootDestruct(GcRootString* self)
    {
        // Frees the handle and zeroes the field. GcRootAssign and GcRootValue need a live handle,
        // so they belong between construct and destruct.
        System.IntPtr value = new System.IntPtr(*(int*)self);
        ((System.Runtime.InteropServices.GCHandle)value).Free();
        *(int *)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal unsafe static GcRootString* GcRootAssign(GcRootString* self, string t)
    {
        System.IntPtr value = new System.IntPtr(*(int*)self);
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)value;
        // Setting Target keeps the string reachable for as long as the handle lives.
        handle.Target = t;
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal unsafe static string GcRootValue(GcRootString* self)
    {
        System.IntPtr value = new System.IntPtr(*(int*)self);
        // Returns null if nothing has been assigned since construction.
        return (string)((System.Runtime.InteropServices.GCHandle)value).Target;
    }

    /// <summary>
    /// Writes the next pointer at offset 0 and the facet at offset 4, the same layout RegisterFacet
    /// uses.
    /// </summary>
    internal static unsafe std._Fac_node* ConstructFacNode(std._Fac_node* self, std._Fac_node* _Nextarg, std.locale.facet* _Facptrarg)
    {
        *(int*)self = (int)_Nextarg;
        *(int*)((nint)self + 4) = (int)_Facptrarg;
        return self;
    }

    /// <summary>
    /// Pops and deletes every registered facet node while holding the _Lockit lock (_Lockit_ctor).
    /// </summary>
    internal static unsafe void FacTidy()
    {
        // Lock id 0 selects the same lock for both _Lockit_ctor and _Lockit_dtor.
        int lockId = 0;
        bool locked = false;
        std._Fac_node* node;
        System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // The lock is taken in a finally so that locked is set together with the acquisition;
            // the outer finally releases the lock only if it was acquired.
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                _Lockit_ctor(lockId);
                locked = true;
            }
            while (FacetList != null)
            {
                node = FacetList;
                // Unlinks the head before deleting it, so FacetList never points at a freed node.
                FacetList = *(std._Fac_node**)FacetList;
                // Flags 1 frees the node's storage as well.
                Module1.DeleteFacNode(node, 1u);
            }
        }
        finally
        {
            if (locked)
            {
                _Lockit_dtor(lockId);
            }
        }
    }

    internal static unsafe void* DeleteFacNode(std._Fac_node* self, uint flags)
    {
        Module1.DestroyFacNode(self);
        // Bit 0 of flags also frees the node's own storage after DestroyFacNode.
        if ((flags & 1u) != 0u)
        {
            delete((void*)self);
        }
        return (void*)self;
    }

    internal static unsafe void DestructFacTidyRegistration(std._Fac_tidy_reg_t* self)
    {
        // Destroying the registration runs the same FacTidy cleanup.
        Module1.FacTidy();
    }

    internal static unsafe void RegisterFacTidy()
    {
        // Registers FacTidyAtExit with _atexit_m_appdomain, so nodes still in FacetList are
        // released when the app domain exits.
        Module1._atexit_m_appdomain((delegate*<void>)(&Module1.FacTidyAtExit));
    }

    internal static void FacTidyAtExit()
    {
        Module1.FacTidy();
    }

    internal unsafe static void RegisterFacet(std.locale.facet* self)
    {
        // Pushes an 8-byte node to the front of FacetList: next pointer at 0, facet at 4. The
        // node is freed only if construction did not complete.
        std._Fac_node* node = (std._Fac_node*)@new(8u);
        bool constructed = false;
        std._Fac_node* result;
        try
        {
            if (node != null)
            {
                *(std._Fac_node**)node = FacetList;
                *(std.locale.facet**)((nint)node + 4) = self;
                result = node;
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)node);
            }
        }
        // The list head is updated only after the node has been fully written.
        FacetList = result;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static System.ValueType GetGlobalLockHandle()
    {
        // GlobalLockHandle holds a GCHandle as a raw pointer; it is turned back into a boxed
        // GCHandle, or null is returned when no handle exists.
        if (GlobalLockHandle != null)
        {
            System.IntPtr ptr = new System.IntPtr(GlobalLockHandle);
            return (System.ValueType)System.Runtime.InteropServices.GCHandle.FromIntPtr(ptr);
        }
        return null;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void SetGlobalLock(object value)
    {
        // Cleared first; AllocGlobalLockHandle is then left to store the new handle.
        GlobalLockHandle = null;
        Module1.AllocGlobalLockHandle(value);
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsGlobalLockInitialized()
    {
        // The lock counts as initialized when GlobalLockObject returns a non-null object.
        return Module1.GlobalLockObject() != null;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void AddRefGlobalLock()
    {
        if (!Module1.IsGlobalLockInitialized())
        {
            // On the first reference a fresh lock object is created and the count restarts at 0,
            // so after the increment it is 1.
            Module1.SetGlobalLock(new object());
            GlobalLockReferences = 0;
        }
        GlobalLockReferences = GlobalLockReferences + 1;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void ReleaseGlobalLock()
    {
        // The last release calls FreeGlobalLockHandle; each AddRefGlobalLock needs exactly
        // one release.
        GlobalLockReferences = GlobalLockReferences - 1;
        if (GlobalLockReferences == 0)
        {
            Module1.FreeGlobalLockHandle();
        }
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void EnterGlobalLock()
    {
        // Must be paired with ExitGlobalLock on the same thread, because Monitor ownership is per
        // thread.
        System.Threading.Monitor.Enter(Module1.GlobalLockObject());
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void ExitGlobalLock()
    {
        System.Threading.Monitor.Exit(Module1.GlobalLockObject());
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryEnterGlobalLock()
    {
        bool entered = false;
        // When no lock object exists nothing is entered and false is returned, so callers should
        // exit only after this returned true.
        if (Module1.IsGlobalLockInitialized())
        {
            Module1.EnterGlobalLock();
            entered = true;
        }
        return entered;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool TryExitGlobalLock()
    {
        bool exited = false;
        if (Module1.IsGlobalLockInitialized())
        {
            Module1.ExitGlobalLock();
            exited = true;
        }
        return exited;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool AllocateGlobalLock()
    {
        // Returns whether the lock object exists after a reference is taken; each call must be
        // matched by one FreeGlobalLock.
        Module1.AddRefGlobalLock();
        return Module1.IsGlobalLockInitialized();
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void FreeGlobalLock()
    {
        // Drops one reference; the last release frees the handle.
        Module1.ReleaseGlobalLock();
    }
}
