internal partial class Module1
{
    /// <summary>
    /// Returns d unchanged; c is not read.
    /// </summary>
    internal static unsafe std.StringLess* bnb(std.bf* c, std.StringLess* d)
    {
        return d;
    }

    /// <summary>
    /// Builds a NumberStringPair in place at _Ptr by moving from an IntStringPair. The int at
    /// offset 0 is copied, and the string at offset 4 is moved, so _Val's string is left empty. A
    /// null _Ptr builds nothing but still counts as success.
    /// </summary>
    internal static unsafe void bnc(std.NumberStringPairAllocator* c, std.NumberStringPair* _Ptr, std.IntStringPair* _Val)
    {
        std.NumberStringPair* e;
        bool f;
        std.NarrowString* g;
        // e keeps the target address for the cleanup call in the finally block.
        e = _Ptr;
        f = false;
        try
        {
            // With a null target nothing is written, yet the flag below is still set, so the
            // cleanup is skipped.
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
                // The string part is made empty first for the same reason: StringMoveAssign would
                // otherwise free whatever pointer the raw bytes held.
                g = (std.NarrowString*)((byte*)_Ptr + 4);
                *(int*)((byte*)g + 20) = 15;
                *(int*)((byte*)g + 16) = 0;
                *(sbyte*)g = 0;
                // StringMoveAssign leaves the source string empty: capacity 15, size 0, first byte
                // 0.
                StringMoveAssign(g, (std.NarrowString*)((byte*)_Val + 4));
            }

            // Reached only when the construction above raised nothing. That is the one way the
            // finally block learns whether to clean up.
            f = true;
        }
        finally
        {
            // True only when an exception is leaving the try block, so the two-argument delete
            // runs just on that path.
            if (f == false)
            {
                delete(e, _Ptr);
            }
        }
    }

    /// <summary>
    /// Builds a NumberStringPair at _Ptr from an IntCStringPair, whose int is at offset 0 and
    /// character pointer at offset 4. The characters are copied, not taken over. It uses the same
    /// null check and success flag as the moving version above.
    /// </summary>
    internal static unsafe void bne(std.NumberStringPairAllocator* c, std.NumberStringPair* _Ptr, std.IntCStringPair* _Val)
    {
        std.NumberStringPair* d;
        bool e;
        d = _Ptr;
        e = false;
        try
        {
            if (_Ptr != null)
            {
                // The second argument is the address of the pointer field, not the pointer itself.
                // ConstructPair reads through it and measures the text up to its terminator.
                ConstructPair((std.NumberStringPairBase*)_Ptr, (int*)_Val, (sbyte**)((byte*)_Val + 4));
            }

            e = true;
        }
        finally
        {
            if (e == false)
            {
                delete(d, _Ptr);
            }
        }
    }

    /// <summary>
    /// Builds a StringIntPair at _Ptr from a CStringIntPair. The source holds its character pointer
    /// at offset 0 and its int at offset 4, the reverse of the IntCStringPair order. It uses the
    /// same null and failure handling as the pair constructors above.
    /// </summary>
    internal static unsafe void bnf(std.StringIntPairAllocator* c, std.StringIntPair* _Ptr, std.CStringIntPair* _Val)
    {
        std.StringIntPair* d;
        bool e;
        d = _Ptr;
        e = false;
        try
        {
            if (_Ptr != null)
            {
                // The casts reflect the source order: pointer field first, int field four bytes
                // later.
                ConstructPair((std.StringIntPairBase*)_Ptr, (sbyte**)_Val, (int*)((byte*)_Val + 4));
            }

            e = true;
        }
        finally
        {
            if (e == false)
            {
                delete(d, _Ptr);
            }
        }
    }

    /// <summary>
    /// Identity: returns its argument unchanged.
    /// </summary>
    internal static unsafe ConstCollection* bng(ConstCollection* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.NumberStringPair* bnh(std.NumberStringPair* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copy-constructs *_Src into _Pdest through the allocator overload of AllocatorConstruct,
    /// which leaves the source untouched.
    /// </summary>
    internal static unsafe void bni(std.NumberStringPairAllocator* _Alval, std.NumberStringPair* _Pdest, std.NumberStringPair* _Src)
    {
        AllocatorConstruct(_Alval, _Pdest, _Src);
    }

    internal static unsafe std.StringIntPair* bnj(std.StringIntPair* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Forwards the copy of a StringIntPair to the matching AllocatorConstruct overload; _Alval is
    /// passed along as is.
    /// </summary>
    internal static unsafe void ConstructPair(std.StringIntPairAllocator* _Alval, std.StringIntPair* _Pdest, std.StringIntPair* _Src)
    {
        AllocatorConstruct(_Alval, _Pdest, _Src);
    }

    /// <summary>
    /// A string keeps its text inline while the capacity at offset 20 is under 16, and in a
    /// separate buffer pointed to from offset 0 otherwise. For capacity 31 that buffer is freed;
    /// for capacity 15 nothing is freed. Either way the string ends empty and inline.
    /// </summary>
    internal static unsafe void DestroyString(std.NarrowString* _Ptr)
    {
        if (16u <= *(uint*)((byte*)_Ptr + 20))
        {
            delete(((void**)_Ptr)[0]);
        }

        *(int*)((byte*)_Ptr + 20) = 15;
        *(int*)((byte*)_Ptr + 16) = 0;
        *(sbyte*)_Ptr = 0;
    }

    /// <summary>
    /// Tidies the string the same way as DestroyString, then releases the string object itself only
    /// when bit 0 of d is set. With d = 1 both the buffer and the object go; with d = 0 only the
    /// contents are cleared. c is returned in both cases.
    /// </summary>
    internal static unsafe void* bno(std.NarrowString* c, uint d)
    {
        if (16u <= *(uint*)((byte*)c + 20))
        {
            delete(((void**)c)[0]);
        }

        *(int*)((byte*)c + 20) = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = 0;
        // Only the lowest bit of d is tested; other bits have no effect.
        if ((d & 1) != 0)
        {
            delete(c);
        }

        return c;
    }

    /// <summary>
    /// Move-constructs a NumberStringPair at c from an IntStringPair, like bnc but with no null
    /// check and no failure guard. The target string is made empty before the move, because
    /// StringMoveAssign frees whatever buffer a capacity of 16 or more points to.
    /// </summary>
    internal static unsafe std.NumberStringPair* bnp(std.NumberStringPair* c, std.IntStringPair* _Right)
    {
        std.NarrowString* d;
        *(int*)c = *(int*)_Right;
        d = (std.NarrowString*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        *(sbyte*)d = 0;
        StringMoveAssign(d, (std.NarrowString*)((byte*)_Right + 4));
        return c;
    }

    /// <summary>
    /// Builds the pair at c from an int and a character pointer held in _Right, and returns c so
    /// the call can be chained.
    /// </summary>
    internal static unsafe std.NumberStringPair* bnr(std.NumberStringPair* c, std.IntCStringPair* _Right)
    {
        ConstructPair((std.NumberStringPairBase*)c, (int*)_Right, (sbyte**)((byte*)_Right + 4));
        return c;
    }

    /// <summary>
    /// Builds a StringIntPair at c from the pointer at offset 0 and the int at offset 4 of _Right,
    /// then returns c.
    /// </summary>
    internal static unsafe std.StringIntPair* ConstructPair(std.StringIntPair* c, std.CStringIntPair* _Right)
    {
        ConstructPair((std.StringIntPairBase*)c, (sbyte**)_Right, (int*)((byte*)_Right + 4));
        return c;
    }

    /// <summary>
    /// Copy-constructs a NumberStringPair at _Ptr from another one. Unlike bnc it keeps the source:
    /// StringAssign is given start 0 and the largest count, which asks for all of the source text.
    /// A null _Ptr builds nothing and is treated as success.
    /// </summary>
    internal static unsafe void AllocatorConstruct(std.NumberStringPairAllocator* c, std.NumberStringPair* _Ptr, std.NumberStringPair* _Val)
    {
        std.NumberStringPair* e;
        bool f;
        std.NarrowString* g;
        e = _Ptr;
        f = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
                // The string member sits 4 bytes after the int. It must be set empty and inline
                // before StringAssign reads its capacity.
                g = (std.NarrowString*)((byte*)_Ptr + 4);
                *(int*)((byte*)g + 20) = 15;
                *(int*)((byte*)g + 16) = 0;
                *(sbyte*)g = 0;
                // Start 0 with uint.MaxValue as the count takes the whole source string whatever
                // its length.
                StringAssign(g, (std.NarrowString*)((byte*)_Val + 4), 0u, uint.MaxValue);
            }

            f = true;
        }
        finally
        {
            if (f == false)
            {
                delete(e, _Ptr);
            }
        }
    }

    /// <summary>
    /// Builds a NumberStringPairBase from separate int and string values. The string is moved in,
    /// so _Val2 is left empty.
    /// </summary>
    internal static unsafe std.NumberStringPairBase* bnv(std.NumberStringPairBase* c, int* _Val1, std.NarrowString* _Val2)
    {
        std.NarrowString* d;
        *(int*)c = *_Val1;
        d = (std.NarrowString*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        *(sbyte*)d = 0;
        StringMoveAssign(d, _Val2);
        return c;
    }

    /// <summary>
    /// Identity: returns the pointer unchanged.
    /// </summary>
    internal static unsafe sbyte** bnx(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds a NumberStringPairBase from an int and a character pointer. The text length is found
    /// by scanning to the terminating zero byte. For "abc" the scan advances three times, giving a
    /// count of 3; for an empty text the loop is skipped and the count is 0.
    /// </summary>
    internal static unsafe std.NumberStringPairBase* ConstructPair(std.NumberStringPairBase* c, int* _Val1, sbyte** _Val2)
    {
        sbyte* _First1;
        sbyte* _Next;
        uint _Count;
        std.NarrowString* d;
        *(int*)c = *_Val1;
        // _Val2 points to the pointer field, so one dereference gives the first character.
        _First1 = *(sbyte**)_Val2;
        d = (std.NarrowString*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        *(sbyte*)d = 0;
        _Next = _First1;
        // The first byte is tested before the loop so an empty text yields a length of 0 without
        // stepping past it.
        if (*_First1 != 0)
        {
            do
            {
                ++_Next;
            }
            while (*_Next != 0);
        }

        // The terminator itself is not counted; StringAssign receives only the visible characters.
        _Count = (uint)(_Next - _First1);
        StringAssign(d, _First1, _Count);
        return c;
    }

    /// <summary>
    /// Copy-constructs a NumberStringPair from _Right, copying the int and the whole string. _Right
    /// keeps its contents.
    /// </summary>
    internal static unsafe std.NumberStringPair* boa(std.NumberStringPair* c, std.NumberStringPair* _Right)
    {
        std.NarrowString* d;
        *(int*)c = *(int*)_Right;
        d = (std.NarrowString*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        *(sbyte*)d = 0;
        StringAssign(d, (std.NarrowString*)((byte*)_Right + 4), 0u, uint.MaxValue);
        return c;
    }

    /// <summary>
    /// Same as the copy constructor above but takes a separate uint key and string. The uint bits
    /// are stored unchanged into the int slot.
    /// </summary>
    internal static unsafe std.NumberStringPairBase* boc(std.NumberStringPairBase* c, uint* _Val1, std.NarrowString* _Val2)
    {
        std.NarrowString* d;
        *(int*)c = *(int*)_Val1;
        d = (std.NarrowString*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        ((sbyte*)d)[0] = 0;
        StringAssign(d, _Val2, 0u, uint.MaxValue);
        return c;
    }

    /// <summary>
    /// Has an empty body: neither pointer is read or released.
    /// </summary>
    internal static unsafe void delete(void* c, void* d)
    {
    }

    /// <summary>
    /// Returns _Where as the place to build an object, ignoring the requested size. Construction
    /// therefore happens in memory the caller already owns.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Compares _Count bytes as unsigned values and returns -1, 0 or 1 at the first differing byte.
    /// _Ch2 holds the byte from _First1 and c the byte from _First2. For "abd" against "abc" with
    /// count 3, the first two bytes match; then 'd' (100) exceeds 'c' (99), so the result is 1. A
    /// count of 0 returns 0.
    /// </summary>
    internal static unsafe int CompareChars(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        byte c, _Ch2;
        sbyte* _Next2;
        uint _Count1;
        int _Ans;
        _Count1 = _Count;
        _Next2 = _First2;
        _Ans = 0;
        if (0 < _Count)
        {
            _Ch2 = *(byte*)_First1;
            c = *(byte*)_First2;
            // The first pair is checked for "less" before the loop, because the loop tests
            // "greater" first and "less" only after advancing.
            if (_Ch2 < c)
            {
                _Ans = -1;
            }
            else
            {
                // diff is the distance between the two arrays, so _Next2 + diff addresses the same
                // position in _First1 as _Next2 does in _First2.
                long diff = _First1 - _First2;
                while (true)
                {
                    if ((byte)c < _Ch2)
                    {
                        _Ans = 1;
                        break;
                    }

                    // When all _Count bytes have matched, the loop ends with _Ans still 0.
                    if (--_Count1 == 0)
                    {
                        break;
                    }

                    ++_Next2;
                    _Ch2 = *(byte*)(_Next2 + diff);
                    c = ((byte*)_Next2)[0];
                    if (_Ch2 < c)
                    {
                        _Ans = -1;
                        break;
                    }
                }
            }
        }

        return _Ans;
    }

    /// <summary>
    /// Compares the whole of c with the whole of _Right through the five-argument overload.
    /// _Right's text is read from its separate buffer when its capacity is 16 or more, and from the
    /// inline bytes otherwise.
    /// </summary>
    internal static unsafe int StringCompare(std.NarrowString* c, std.NarrowString* _Right)
    {
        sbyte* _First2;
        uint _Count2;
        _Count2 = *(uint*)((byte*)_Right + 16);
        if (16u <= *(uint*)((byte*)_Right + 20))
        {
            _First2 = (sbyte*)(*(sbyte**)_Right);
        }
        else
        {
            _First2 = (sbyte*)_Right;
        }

        return StringCompare(c, 0u, *(uint*)((byte*)c + 16), _First2, _Count2);
    }

    internal static unsafe sbyte* bog(sbyte* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Swaps the two single bytes at _Left and _Right.
    /// </summary>
    internal static unsafe void boh(sbyte* _Left, sbyte* _Right)
    {
        sbyte _Tmp;
        _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }

    /// <summary>
    /// Empty body; neither argument is used.
    /// </summary>
    internal static unsafe void boi(std._Iterator_base0* c, void* d)
    {
    }

    internal static unsafe std.dz* boj(std.dz* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Returns true for any two arguments.
    /// </summary>
    internal static unsafe bool bok(std.dz* c, std.dz* d)
    {
        return true;
    }

    /// <summary>
    /// Returns false for any two arguments.
    /// </summary>
    internal static unsafe bool bol(std.dz* _Left, std.dz* _Right)
    {
        return false;
    }

    /// <summary>
    /// Returns d unchanged; c is not read.
    /// </summary>
    internal static unsafe std.dz* bom(std.NarrowString* c, std.dz* d)
    {
        return d;
    }

    /// <summary>
    /// Copies all of _Right into c: start 0, the largest count.
    /// </summary>
    internal static unsafe std.NarrowString* StringAssign(std.NarrowString* c, std.NarrowString* _Right)
    {
        return StringAssign(c, _Right, 0u, uint.MaxValue);
    }

    /// <summary>
    /// Same copy as StringAssign(c, _Right): all of _Right into c.
    /// </summary>
    internal static unsafe std.NarrowString* eom(std.NarrowString* c, std.NarrowString* _Right)
    {
        return StringAssign(c, _Right, 0u, uint.MaxValue);
    }

    /// <summary>
    /// Moves _Right into c. c's own separate buffer, if any, is freed first. An inline source
    /// (capacity under 16) has its bytes copied; a source with a separate buffer hands over the
    /// pointer. Size and capacity are then copied, and _Right is left empty and inline. For size 5
    /// and capacity 15, six bytes are copied; for size 40 and capacity 47, only the pointer changes
    /// owner.
    /// </summary>
    internal static unsafe std.NarrowString* StringMoveAssign(std.NarrowString* c, std.NarrowString* _Right)
    {
        // Without this check a self-move would free the buffer and then copy from the cleared
        // string, losing the text.
        if ((c) != (_Right))
        {
            if (16u <= *(uint*)((byte*)c + 20))
            {
                delete(((void**)c)[0]);
            }

            *(int*)((byte*)c + 20) = 15;
            *(int*)((byte*)c + 16) = 0;
            *(sbyte*)c = 0;
            // A capacity under 16 means the text lives inside _Right itself and cannot be handed
            // over by pointer.
            if (*(uint*)((byte*)_Right + 20) < 16)
            {
                // Size plus one also copies the terminating zero byte.
                memmove(c, _Right, *(uint*)((byte*)_Right + 16) + 1);
            }
            else
            {
                *(int*)c = *(int*)_Right;
                *(int*)_Right = 0;
            }

            *(int*)((byte*)c + 16) = *(int*)((byte*)_Right + 16);
            *(int*)((byte*)c + 20) = *(int*)((byte*)_Right + 20);
            *(int*)((byte*)_Right + 20) = 15;
            *(int*)((byte*)_Right + 16) = 0;
            ((sbyte*)_Right)[0] = 0;
        }

        // Returns c for chaining; _Right has been reset at this point.
        return c;
    }

    internal static unsafe std.NarrowString* boo(std.NarrowString* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// c is first made empty and inline: StringMoveAssign frees c's buffer whenever its capacity
    /// reads 16 or more, and uninitialised bytes could read that way.
    /// </summary>
    internal static unsafe std.NarrowString* eol(std.NarrowString* c, std.NarrowString* _Right)
    {
        *(int*)((byte*)c + 20) = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = 0;
        // After the reset, StringMoveAssign finds nothing to free and takes over _Right's
        // contents.
        StringMoveAssign(c, _Right);
        return c;
    }

    internal static unsafe void bos(std._Bool_struct* c)
    {
    }

    /// <summary>
    /// Tells whether _Ptr points at one of the string's current characters, meaning data &lt;= _Ptr
    /// &lt; data + size. A null pointer gives false. With size 5, data + 4 is inside but data + 5,
    /// the terminator position, is not. _Count here holds the capacity, used only to choose between
    /// the inline bytes and the separate buffer.
    /// </summary>
    internal static unsafe bool StringInside(std.NarrowString* c, sbyte* _Ptr)
    {
        sbyte* _First, _Last;
        uint _Count, i;
        _Count = *(uint*)((byte*)c + 20);
        if (16u <= _Count)
        {
            _First = *(sbyte**)c;
        }
        else
        {
            _First = (sbyte*)c;
        }

        if ((_Ptr != null) && (_First <= _Ptr))
        {
            i = *(uint*)((byte*)c + 16);
            if (16u <= _Count)
            {
                _Last = *(sbyte**)c;
            }
            else
            {
                _Last = (sbyte*)c;
            }

            // The end bound is exclusive, so a pointer exactly at the terminator counts as
            // outside.
            if (_Ptr < _Last + i)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads the character count at offset 16; the terminator is not included.
    /// </summary>
    internal static unsafe uint StringSize(std.NarrowString* c)
    {
        return *(uint*)((byte*)c + 16);
    }

    /// <summary>
    /// Copies _Count bytes through memmove, so the ranges may overlap, and returns the destination.
    /// </summary>
    internal static unsafe sbyte* bpb(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (sbyte*)memmove(_First1, _First2, _Count);
    }

    /// <summary>
    /// Returns a fixed value without reading c.
    /// </summary>
    internal static unsafe uint bpe(std.dz* c)
    {
        return 4294967295u;
    }

    /// <summary>
    /// Returns a fixed value; the string's contents are not consulted.
    /// </summary>
    internal static unsafe uint StringMaxSize(std.NarrowString* c)
    {
        return 4294967294u;
    }

    /// <summary>
    /// Counts bytes up to the first zero byte. An empty text gives 0, and "ab" gives 2.
    /// </summary>
    internal static unsafe uint bpn(sbyte* _First)
    {
        sbyte* _UFirst = _First;
        if ((nint)(*_First) != 0)
        {
            do
            {
                ++_UFirst;
            }
            while ((nint)(*_UFirst) != 0);
        }

        return (uint)((nint)_UFirst - (nint)_First);
    }

    /// <summary>
    /// Replaces c's contents with the zero-terminated text at _Ptr. The length is found by scanning
    /// for the terminator, then passed to the counted overload.
    /// </summary>
    internal static unsafe std.NarrowString* StringAssign(std.NarrowString* c, sbyte* _Ptr)
    {
        sbyte* _UFirst = _Ptr;
        if (*_Ptr != 0)
        {
            do
            {
                ++_UFirst;
            }
            while (*_UFirst != 0);
        }

        uint _Count2 = (uint)(_UFirst - _Ptr);
        return StringAssign(c, _Ptr, _Count2);
    }

    /// <summary>
    /// Constructs c from a zero-terminated text. c is made empty and inline first, so StringAssign
    /// never treats leftover bytes as a buffer to free.
    /// </summary>
    internal static unsafe std.NarrowString* StringConstruct(std.NarrowString* c, sbyte* _Ptr)
    {
        *(int*)((byte*)c + 20) = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = 0;
        sbyte* _UFirst = _Ptr;
        if ((nint)(*_Ptr) != 0)
        {
            do
            {
                ++_UFirst;
            }
            while ((nint)(*_UFirst) != 0);
        }

        uint _Count2 = (uint)(_UFirst - _Ptr);
        StringAssign(c, _Ptr, _Count2);
        return c;
    }

    /// <summary>
    /// Forwards the facet to RegisterFacet unchanged.
    /// </summary>
    internal static unsafe void FacetRegister(std.locale.facet* c)
    {
        RegisterFacet((std.locale.facet*)c);
    }

    /// <summary>
    /// Copies the int held at the start of _Right into c and passes the same value to LocaleIncref,
    /// so both locales share it.
    /// </summary>
    internal static unsafe std.locale* ConstructLocale(std.locale* c, std.locale* _Right)
    {
        int _Tmp =*(int*)_Right;
        *(int*)c = _Tmp;
        LocaleIncref(_Tmp);
        return c;
    }

    /// <summary>
    /// Forwards to DestroyException through the exception base.
    /// </summary>
    internal static unsafe void bpu(std.ios_base.failure* c)
    {
        DestroyException((std.exception*)c);
    }

    /// <summary>
    /// Forwards to DestroyException, the same teardown as the other exception types here.
    /// </summary>
    internal static unsafe void bpx(std.system_error* c)
    {
        DestroyException((std.exception*)c);
    }

    /// <summary>
    /// Forwards to DestroyException.
    /// </summary>
    internal static unsafe void DestroyRuntimeError(std.runtime_error* c)
    {
        DestroyException((std.exception*)c);
    }

    /// <summary>
    /// Sets up a strstreambuf after constructing its streambuf base. Offset 60 starts at 32;
    /// offsets 64, 68, 76 and 80 start at 0; offset 72 holds _Mode. With no _Gp, bit 4 is added to
    /// the mode, and offset 60 is raised to _Count when that exceeds 32: 100 gives 100, while 10
    /// leaves 32. With _Gp, a buffer length is chosen and the read and write areas are placed
    /// inside it.
    /// </summary>
    internal static unsafe void StrStreamBufInit(std.strstreambuf* c, long _Count, sbyte* _Gp, sbyte* _Pp, int _Mode)
    {
        ConstructStreamBuf((std.streambuf*)c);
        *(int*)((byte*)c + 60) = 32;
        *(int*)((byte*)c + 64) = 0;
        *(int*)((byte*)c + 68) = 0;
        *(int*)((byte*)c + 76) = 0;
        *(int*)((byte*)c + 80) = 0;
        *(int*)((byte*)c + 72) = _Mode;
        // No initial buffer: only the mode flag and the size at offset 60 are set, and no get or
        // put area is established.
        if (_Gp == null)
        {
            *(int*)((byte*)c + 72) = _Mode | 4;
            if (32 < _Count)
            {
                *(int*)((byte*)c + 60) = (int)_Count;
            }
        }
        else
        {
            uint _Count2;
            // A negative count stands for the largest int as the length. A count of 0 means the
            // length of the zero-terminated text at _Gp.
            if (_Count < 0)
            {
                _Count2 = 2147483647;
            }
            else if (_Count == 0)
            {
                // Scans to the terminator, so "hello" gives a length of 5 and an empty text gives
                // 0.
                sbyte* _End = _Gp;
                if (*_Gp != 0)
                {
                    do
                    {
                        ++_End;
                    }
                    while (*_End != 0);
                }

                uint _L = (uint)(_End - _Gp);
                _Count2 = _L;
            }
            else
            {
                _Count2 = (uint)_Count;
            }

            // The end is stored at offset 68. Without _Pp, only reading is set up, over _Gp.._Epp.
            // With _Pp, the pointer is first clamped into that range; then _Gp.._Pp goes to setg
            // and _Pp.._Epp to setp. Example: _Count 10 and _Pp = _Gp + 4 give 4 bytes before and 6
            // after.
            sbyte* _Epp = (sbyte*)((nint)_Gp + (nint)_Count2);
            *(int*)((byte*)c + 68) = (int)_Epp;
            if (_Pp == null)
            {
                setg((std.streambuf*)c, _Gp, _Gp, _Epp);
            }
            else
            {
                // Keeps _Pp within _Gp.._Epp so that neither area gets a negative length.
                if (_Pp < _Gp)
                {
                    _Pp = _Gp;
                }
                else if (_Epp < _Pp)
                {
                    _Pp = _Epp;
                }

                // The write area runs from the clamped _Pp to the end, and reading is limited to
                // the bytes before _Pp.
                setp((std.streambuf*)c, _Pp, _Epp);
                setg((std.streambuf*)c, _Gp, _Gp, _Pp);
            }
        }
    }

    /// <summary>
    /// Puts a character back before the read position. It needs a read position past the start of
    /// the get area. It is accepted when _Meta is -1, when _Meta matches the previous byte, or when
    /// bit 2 of the mode at offset 72 is clear. On success the read position moves back one byte
    /// and _Meta is stored there. The result is 0 for -1, else the low byte of _Meta: 321 gives 65.
    /// Any other case returns -1.
    /// </summary>
    internal static unsafe int StrStreamBufPbackfail(std.strstreambuf* c, int _Meta)
    {

        if ((gptr((std.streambuf*)c) != null) && (gptr((std.streambuf*)c) > eback((std.streambuf*)c)))
        {
            if ((_Meta == -1) || ((byte)_Meta == (byte)gptr((std.streambuf*)c)[-1]) || ((*(int*)((byte*)c + 72) & 2) == 0))
            {
                gbump((std.streambuf*)c, -1);
                if (_Meta != -1)
                {
                    sbyte* _Next = gptr((std.streambuf*)c);
                    sbyte _Newch = (sbyte)_Meta;
                    // A byte that already matches is not rewritten, so buffers with bit 2 set are
                    // only written when the byte differs.
                    if (*_Next != _Newch)
                    {
                        ((sbyte*)_Next)[0] = _Newch;
                    }
                }
                else
                {
                    return 0;
                }

                return (int)((byte)_Meta);
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the next unread byte as 0..255 without consuming it, or -1. If the get area is used
    /// up but the put area or offset 68 lies past the read position, the get area's end is extended
    /// so bytes written since become readable.
    /// </summary>
    internal static unsafe int StrStreamBufUnderflow(std.strstreambuf* c)
    {

        if (gptr((std.streambuf*)c) == null)
        {
            return -1;
        }

        // Unread bytes are still available, so the current one is returned directly.
        if (gptr((std.streambuf*)c) < egptr((std.streambuf*)c))
        {
            return (int)((byte)gptr((std.streambuf*)c)[0]);
        }
        else if ((pptr((std.streambuf*)c) != null) && ((pptr((std.streambuf*)c) > gptr((std.streambuf*)c)) || (*(sbyte**)((byte*)c + 68) > gptr((std.streambuf*)c))))
        {
            // Offset 68 only grows: it is raised to pptr when pptr is further.
            if (*(sbyte**)((byte*)c + 68) < pptr((std.streambuf*)c))
            {
                *(sbyte**)((byte*)c + 68) = pptr((std.streambuf*)c);
            }

            // Keeps the start and current read position and moves only the end, to the high-water
            // mark at offset 68.
            setg((std.streambuf*)c, eback((std.streambuf*)c), gptr((std.streambuf*)c), *(sbyte**)((byte*)c + 68));
            return (int)((byte)gptr((std.streambuf*)c)[0]);
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// Keeps only the low 8 bits of *_Meta as a signed byte.
    /// </summary>
    internal static unsafe sbyte bqm(int* _Meta)
    {
        return (sbyte)(*_Meta);
    }

    /// <summary>
    /// True when the two ints are equal.
    /// </summary>
    internal static unsafe bool bqn(int* _Left, int* _Right)
    {
        return ((*_Left) == (*_Right));
    }

    /// <summary>
    /// Returns -1, the value the stream buffer functions above return when no character is
    /// available.
    /// </summary>
    internal static int bqo()
    {
        return -1;
    }

    /// <summary>
    /// Releases a separate buffer, if the capacity says there is one, and leaves the string empty
    /// and inline with capacity 15.
    /// </summary>
    internal static unsafe void StringTidy(std.NarrowString* c)
    {
        if (16u <= *(uint*)((byte*)c + 20))
        {
            delete(((void**)c)[0]);
        }

        *(int*)((byte*)c + 20) = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = 0;
    }

    /// <summary>
    /// Returns c unchanged; d is not read.
    /// </summary>
    internal static unsafe std.dz* bqw(std.dz* c, std.dz* d)
    {
        return c;
    }

    /// <summary>
    /// Returns c unchanged; _Al is not read.
    /// </summary>
    internal static unsafe std.StringVal* bqx(std.StringVal* c, std.dz* _Al)
    {
        return c;
    }

    /// <summary>
    /// Returns c unchanged.
    /// </summary>
    internal static unsafe std.dz* bqw(std.dz* c)
    {
        return c;
    }

    /// <summary>
    /// Empty body.
    /// </summary>
    internal static unsafe void bqy(std.StringVal* c)
    {
    }

    /// <summary>
    /// Releases the buffer at _Ptr through the one-argument delete; the count argument is ignored.
    /// </summary>
    internal static unsafe void bra(std.dz* c, sbyte* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Copies one byte from _Right to _Left.
    /// </summary>
    internal static unsafe void bop(sbyte* _Left, sbyte* _Right)
    {
        *(sbyte*)_Left = *(sbyte*)_Right;
    }

    /// <summary>
    /// Makes c an empty inline string: capacity 15, size 0, first byte 0.
    /// </summary>
    internal static unsafe std.NarrowString* StringConstruct(std.NarrowString* c)
    {
        *(int*)((byte*)c + 20) = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = 0;
        return c;
    }

    /// <summary>
    /// Closes the handle with the Win32 CloseHandle call; a null handle is skipped.
    /// </summary>
    internal static unsafe void FileClose(void* file)
    {
        if (file != null)
        {
            CloseHandle((void*)file);
        }
    }

    /// <summary>
    /// Moves the file pointer with Win32 SetFilePointer. The high part is passed as null, so only a
    /// 32-bit offset is used, and origin is the move method. A return of 0xFFFFFFFF is treated as
    /// failure and gives false; any other return gives true.
    /// </summary>
    internal static unsafe bool FileSetPointer(void* file, int offset, int origin)
    {
        int _Tmp;
        uint _Tmp2;
        _Tmp2 = SetFilePointer((void*)file, offset, 0, (uint)origin);
        if ((_Tmp2) == 4294967295)
        {
            _Tmp = 0;
        }
        else
        {
            _Tmp = 1;
        }

        return _Tmp != 0;
    }

    /// <summary>
    /// Ends a Win32 find search with FindClose; a null descriptor is skipped.
    /// </summary>
    internal static unsafe void FileFindClose(void* descriptor)
    {
        if (descriptor != null)
        {
            FindClose(descriptor);
        }
    }

    /// <summary>
    /// Rewrites every '/' (47) in the text to '\' (92) in place and returns the start of the text.
    /// "a/b/c" becomes "a\b\c". An empty text is returned unchanged.
    /// </summary>
    internal static unsafe sbyte* FixPathSlashes(sbyte* path)
    {
        sbyte* _Rval = path;
        if ((nint)(*path) != 0)
        {
            do
            {
                if ((nint)(*path) == 47)
                {
                    ((sbyte*)path)[0] = 92;
                }

                // The loop condition is checked after each step, so the terminator is never
                // rewritten.
                path = path + 1;
            }
            while ((nint)(*path) != 0);
        }

        return _Rval;
    }

    /// <summary>
    /// Copies into a destination sized as 4096 bytes, through strcpy_s.
    /// </summary>
    internal static unsafe void CopyToBuffer(NativeArrays.CharArray4096* to, sbyte* from)
    {
        strcpy_s((sbyte*)to, 4096u, from);
    }

    /// <summary>
    /// True when the int at offset 0 is nonzero, the same slot IniText returns as the text pointer.
    /// </summary>
    internal static unsafe bool IniIsLoaded(IniParser* c)
    {
        int _Tmp;
        if ((*(int*)c) == 0)
        {
            _Tmp = 0;
        }
        else
        {
            _Tmp = 1;
        }

        return _Tmp != 0;
    }

    /// <summary>
    /// If the text slot at offset 0 is set, it is passed to DeleteArray. Then the slot at 4, the
    /// first byte of the cached name at 8, and the cached position at 136 are all cleared. Clearing
    /// 136 keeps IniFindValue from reusing a position from the unloaded text.
    /// </summary>
    internal static unsafe void IniUnload(IniParser* c)
    {
        uint _Temp =*(uint*)c;
        if (_Temp != 0u)
        {
            DeleteArray(_Temp);
        }

        *(int*)c = 0;
        *(int*)((byte*)c + 4) = 0;
        *(sbyte*)((byte*)c + 8) = 0;
        *(uint*)((byte*)c + 136) = 0;
    }

    /// <summary>
    /// Returns the value at offset 0 as a character pointer. After IniUnload it is null.
    /// </summary>
    internal static unsafe sbyte* IniText(IniParser* c)
    {
        return (sbyte*)((nint)(*(int*)c));
    }

    /// <summary>
    /// Finds key_name and leaves its position in *iter. A null or empty key always fails. With an
    /// app name, the search starts at that section. The position cached at offset 136 is reused
    /// when StringEquals matches the name cached at 8; else IniFindSection finds it. Without an
    /// app name the search starts at 0.
    /// </summary>
    internal static unsafe bool IniFindValue(IniParser* c, sbyte* app_name, sbyte* key_name, uint* iter)
    {

        if (key_name != null && *key_name != 0)
        {
            *(uint*)iter = 0;
            if (app_name != null)
            {
                if (*(uint*)((byte*)c + 136) != 0 && DialogEditor.Module1.StringEquals(app_name, (sbyte*)((byte*)c + 8)))
                {
                    *(uint*)iter = *(uint*)((byte*)c + 136);
                }
                else if (!IniFindSection(c, app_name, iter))
                {
                    return false;
                }
            }

            int _Tmp;
            // IniFindKey starts from whatever *iter holds: 0, the cached position, or the one
            // IniFindSection found.
            if (IniFindKey(c, key_name, iter))
            {
                _Tmp = 1;
            }
            else
            {
                _Tmp = 0;
            }

            return _Tmp != 0;
        }

        return false;
    }

    /// <summary>
    /// Forwards with a null section name, so the lookup is not tied to any section.
    /// </summary>
    internal static unsafe int IniGetInt(IniParser* c, sbyte* key_name, int def_val)
    {
        return IniGetInt(c, null, key_name, def_val);
    }

    /// <summary>
    /// Forwards with a null section name; the other arguments are passed through unchanged.
    /// </summary>
    internal static unsafe bool IniGetString(IniParser* c, sbyte* key_name, sbyte* def_val, sbyte* ret_buf, sbyte end)
    {
        return IniGetString(c, null, key_name, def_val, ret_buf, end);
    }

    /// <summary>
    /// Forwards with a null section name.
    /// </summary>
    internal static unsafe void IniSetString(IniParser* c, sbyte* key_name, sbyte* val)
    {
        IniSetString(c, null, key_name, val);
    }

    /// <summary>
    /// Fails when offset 0 holds nothing. Else IniFindSection writes the found position into the
    /// cache slot at 136 that IniFindValue reads.
    /// </summary>
    internal static unsafe bool IniHasSection(IniParser* c, sbyte* app_name)
    {
        if (*(int*)c == 0)
        {
            return false;
        }

        return IniFindSection(c, app_name, (uint*)((byte*)c + 136));
    }

    /// <summary>
    /// Returns the address of the string set stored at offset 156 of the parser.
    /// </summary>
    internal static unsafe std.StringSet* IniStrings(IniParser* c)
    {
        return (std.StringSet*)((byte*)c + 156);
    }

    /// <summary>
    /// StringSetBounds fills d with the range of elements equal to _Keyval, and d is returned for
    /// chaining.
    /// </summary>
    internal static unsafe std.StringSetRange* StringSetEqualRange(std.StringSetTree* c, std.StringSetRange* d, std.NarrowString* _Keyval)
    {
        StringSetBounds(c, d, _Keyval);
        return d;
    }

    /// <summary>
    /// Releases the pointer held in the container's second slot, at offset 4.
    /// </summary>
    internal static unsafe void bsn(std.StringSetContainer* c)
    {
        delete(((void**)c)[1]);
    }

    /// <summary>
    /// The end iterator holds the tree's head node, read from offset 4.
    /// </summary>
    internal static unsafe std.StringSetConstIterator* StringSetEnd(std.StringSetTree* c, std.StringSetConstIterator* d)
    {
        *(int*)d = *(int*)((byte*)c + 4);
        return d;
    }

    /// <summary>
    /// Releases a node through the one-argument delete; the count is ignored.
    /// </summary>
    internal static unsafe void bst(std.StringSetNodeAllocator* c, std.fs._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// Returns the head node pointer from offset 4, typed as a node-pointer slot.
    /// </summary>
    internal static unsafe std.fs._Node** bsv(std.StringSetTree* c)
    {
        return (std.fs._Node**)*(int*)((byte*)c + 4);
    }

    /// <summary>
    /// Address of slot 4 inside the head node.
    /// </summary>
    internal static unsafe std.fs._Node** bsw(std.StringSetTree* c)
    {
        return (std.fs._Node**)((byte*)(*(int*)((byte*)c + 4)) + 4);
    }

    /// <summary>
    /// Address of the byte at offset 40 of a node.
    /// </summary>
    internal static unsafe sbyte* bsx(std.fs._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 40);
    }

    /// <summary>
    /// Address of the byte at offset 41. EraseSubtree stops at nodes where this byte is nonzero.
    /// </summary>
    internal static unsafe sbyte* bsy(std.fs._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 41);
    }

    /// <summary>
    /// A node's string value starts at offset 12, after the three link slots at 0, 4 and 8.
    /// </summary>
    internal static unsafe std.NarrowString* NodeValue(std.fs._Node* _Pnode)
    {
        return (std.NarrowString*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Link slot at offset 0. EraseSubtree follows it iteratively.
    /// </summary>
    internal static unsafe std.fs._Node** bta(std.fs._Node* _Pnode)
    {
        return (std.fs._Node**)_Pnode;
    }

    internal static unsafe std.fs._Node** btb(std.fs._Node* _Pnode)
    {
        return (std.fs._Node**)((byte*)_Pnode + 4);
    }

    /// <summary>
    /// Link slot at offset 8. EraseSubtree recurses into it.
    /// </summary>
    internal static unsafe std.fs._Node** btc(std.fs._Node* _Pnode)
    {
        return (std.fs._Node**)((byte*)_Pnode + 8);
    }

    /// <summary>
    /// Copies the comparator into a local and returns c; no field of c is written.
    /// </summary>
    internal static unsafe std.fs* btd(std.fs* c, std.StringLess* _Parg, std.StringAllocator* _Al)
    {
        std.StringLess _Alty;
        _Alty = *_Parg;
        return c;
    }

    /// <summary>
    /// Allocation is delegated to AllocateSetNodes with _Count; c is not used.
    /// </summary>
    internal static unsafe std.fs._Node* NodeAllocate(std.StringSetNodeAllocator* c, uint _Count)
    {
        return AllocateSetNodes(_Count, 0);
    }

    /// <summary>
    /// The iterator is just the node pointer; _Plist is ignored.
    /// </summary>
    internal static unsafe std.StringSetConstIterator* btf(std.StringSetConstIterator* c, std.fs._Node* _Pnode, std.StringSetContainer* _Plist)
    {
        *(int*)c = (int)_Pnode;
        return c;
    }

    /// <summary>
    /// Iterators are equal when they hold the same node.
    /// </summary>
    internal static unsafe bool bth(std.StringSetConstIterator* c, std.StringSetConstIterator* _Right)
    {
        return ((*(int*)c) == (*(int*)_Right));
    }

    internal static unsafe bool bti(std.StringSetConstIterator* c, std.StringSetConstIterator* _Right)
    {
        return (((*(int*)c) == (*(int*)_Right)) == false);
    }

    /// <summary>
    /// Frees a subtree. At each node the slot-8 side is erased recursively and the slot-0 side is
    /// handled by the loop. Each node's string at offset 12 is tidied, its separate buffer freed
    /// when its capacity is 16 or more, and the node released. A starting node with byte 41 set is
    /// left alone.
    /// </summary>
    internal static unsafe void EraseSubtree(std.StringSetTree* c, std.fs._Node* _Rootnode)
    {
        std.fs._Node* _Node = _Rootnode;
        if (*((sbyte*)_Rootnode + 41) == 0)
        {
            do
            {
                EraseSubtree(c, *(std.fs._Node**)((byte*)_Rootnode + 8));
                // The next node is read before the current one is released, since its slots are
                // gone afterwards.
                _Node = *(std.fs._Node**)_Rootnode;
                // 12 + 20 is the capacity field of the node's string; ((void**)_Rootnode)[3] is
                // that string's buffer pointer at offset 12.
                if (16u <= *(uint*)((byte*)_Rootnode + (12 + 20)))
                {
                    delete(((void**)_Rootnode)[3]);
                }

                *(int*)((byte*)_Rootnode + (12 + 20)) = 15;
                *(int*)((byte*)_Rootnode + (12 + 16)) = 0;
                ((sbyte*)_Rootnode)[12] = 0;
                delete(_Rootnode);
                _Rootnode = _Node;
            }
            while (*((sbyte*)_Node + 41) == 0);
        }
    }

    /// <summary>
    /// Address of slot 8 inside the head node.
    /// </summary>
    internal static unsafe std.fs._Node** btl(std.StringSetTree* c)
    {
        return (std.fs._Node**)((byte*)(*(int*)((byte*)c + 4)) + 8);
    }

    internal static unsafe std.NarrowString* btn(std.fs._Node* _Pnode)
    {
        return (std.NarrowString*)((byte*)_Pnode + 12);
    }

    internal static unsafe std.StringSetCompare* btq(std.StringSetCompare* c, std.StringLess _Parg)
    {
        return c;
    }

    internal static unsafe std.NarrowString* btr(std.NarrowString* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Advances through the unchecked iterator at the same address and returns c.
    /// </summary>
    internal static unsafe std.StringSetConstIterator* IncrementIterator(std.StringSetConstIterator* c)
    {
        IncrementIterator((std.StringSetUncheckedIterator*)c);
        return c;
    }

    internal static unsafe std.StringSetUncheckedIterator* bts(std.StringSetUncheckedIterator* c, std.fs._Node* _Pnode, std.StringSetContainer* _Plist)
    {
        *(int*)c = (int)_Pnode;
        return c;
    }

    internal static unsafe std.fs._Node* btt(std.StringSetUncheckedIterator* c)
    {
        return (std.fs._Node*)*(int*)c;
    }

    /// <summary>
    /// Copies into a destination sized as 128 bytes, through strcpy_s.
    /// </summary>
    internal static unsafe void CopyToBuffer(NativeArrays.CharArray128* to, sbyte* from)
    {
        strcpy_s((sbyte*)to, 128u, from);
    }

    /// <summary>
    /// StringSetBuyNode makes a node holding a copy of _Val, using the tree's address as its
    /// allocator. StringSetInsertNode then places it, with false as the last argument, and writes
    /// the result to d.
    /// </summary>
    internal static unsafe std.StringSetInsertResult* StringSetInsert(std.StringSetTree* c, std.StringSetInsertResult* d, std.NarrowString* _Val)
    {
        std.StringSetNodeAllocator* _Palloc;
        _Palloc = (std.StringSetNodeAllocator*)c;
        StringSetInsertNode(c, d, StringSetBuyNode((std.StringSetContainer*)_Palloc, _Val), false);
        return d;
    }

    /// <summary>
    /// Same insertion, but the node's string is built from the zero-terminated text in an 8192-byte
    /// array.
    /// </summary>
    internal static unsafe std.StringSetInsertResult* StringSetInsert(std.StringSetTree* c, std.StringSetInsertResult* d, NativeArrays.CharArray8192* _Val)
    {
        std.StringSetNodeAllocator* _Palloc;
        _Palloc = (std.StringSetNodeAllocator*)c;
        StringSetInsertNode(c, d, StringSetBuyNode((std.StringSetContainer*)_Palloc, _Val), false);
        return d;
    }

    internal static unsafe std.StringSetNodeAllocator* bua(std.StringSetNodeAllocator* c, std.StringAllocator* d)
    {
        return c;
    }

    /// <summary>
    /// Steps back through the unchecked iterator at the same address and returns c.
    /// </summary>
    internal static unsafe std.StringSetConstIterator* DecrementIterator(std.StringSetConstIterator* c)
    {
        DecrementIterator((std.StringSetUncheckedIterator*)c);
        return c;
    }

    /// <summary>
    /// Returns a fixed value; the tree is not read.
    /// </summary>
    internal static unsafe uint buh(std.StringSetTree* c)
    {
        return 153391689;
    }

    internal static unsafe std.bidirectional_iterator_tag* bun(std.bidirectional_iterator_tag* c, std.StringSetConstIterator* d)
    {
        return c;
    }

    internal static unsafe NativeArrays.CharArray8192* bul(NativeArrays.CharArray8192* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.StringSetConstIterator* bup(std.StringSetConstIterator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.StringSetConstIterator* bus(std.StringSetConstIterator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Forwards to the AllocatorConstruct overload for an 8192-byte character array.
    /// </summary>
    internal static unsafe void ConstructString(std.StringAllocator* _Alval, std.NarrowString* _Pdest, NativeArrays.CharArray8192* _Src)
    {
        AllocatorConstruct(_Alval, _Pdest, _Src);
    }

    /// <summary>
    /// Constructs a string at _Ptr from the zero-terminated text in _Val. An array starting "ok"
    /// followed by a zero byte yields a two-character string. A null _Ptr builds nothing and counts
    /// as success; if an exception escapes, the two-argument delete is called.
    /// </summary>
    internal static unsafe void AllocatorConstruct(std.StringAllocator* c, std.NarrowString* _Ptr, NativeArrays.CharArray8192* _Val)
    {
        NativeArrays.CharArray8192* _Next;
        std.NarrowString* e;
        bool f;
        uint i;
        e = _Ptr;
        f = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)((byte*)_Ptr + 20) = 15;
                *(int*)((byte*)_Ptr + 16) = 0;
                *(sbyte*)_Ptr = 0;
                _Next = _Val;
                if (*(sbyte*)_Val != 0)
                {
                    do
                    {
                        _Next = (NativeArrays.CharArray8192*)((byte*)_Next + 1);
                    }
                    while (*(sbyte*)_Next != 0);
                }

                // Byte distance from the array start to the terminator; the terminator itself is
                // not counted.
                i = (uint)((byte*)_Next - (byte*)_Val);
                StringAssign(_Ptr, (sbyte*)_Val, i);
            }

            f = true;
        }
        finally
        {
            if (f == false)
            {
                delete(e, _Ptr);
            }
        }
    }

    internal static unsafe void DestroyMessageMap(std.MessageMap* c)
    {
        // The map and its tree share one address, so the map is torn down as a tree.
        DestroyTree((std.MessageMapTree*)c);
    }

    /// <summary>
    /// Returns the first 32-bit field of the FileManager.
    /// </summary>
    internal static unsafe uint buy(FileManager* c)
    {
        return *(uint*)c;
    }

    /// <summary>
    /// Offset 12 is the element count that bwa reads from the map at offset 4, since 4 + 8 = 12. A
    /// count of 5 gives 4, and a count of 0 wraps to uint.MaxValue.
    /// </summary>
    internal static unsafe uint MessageCount(FOMsg* c)
    {
        return *(uint*)((byte*)c + 12) - 1;
    }

    internal static unsafe uint bvm(FOMsg* c)
    {
        return *(uint*)c;
    }

    /// <summary>
    /// The message map is stored at offset 4, after the 32-bit field that bvm returns.
    /// </summary>
    internal static unsafe std.MessageMap* bvn(FOMsg* c)
    {
        return (std.MessageMap*)((byte*)c + 4);
    }

    /// <summary>
    /// Appends a zero-terminated text to c. Its length is found by scanning, then the counted
    /// StringAppend does the work.
    /// </summary>
    internal static unsafe std.NarrowString* StringAddAssign(std.NarrowString* c, sbyte* _Ptr)
    {
        sbyte* _UFirst = _Ptr;
        if (_Ptr[0] != 0)
        {
            do
            {
                ++_UFirst;
            }
            while (*_UFirst != 0);
        }

        uint _Count = (uint)(_UFirst - _Ptr);
        return StringAppend(c, _Ptr, _Count);
    }

    internal static unsafe std.MessageMapIterator* MessageMapEnd(std.MessageMapTree* c, std.MessageMapIterator* d)
    {
        *(int*)d = *(int*)((byte*)c + 4);
        return d;
    }

    internal static unsafe std.MessageMapConstIterator* MessageMapEnd(std.MessageMapTree* c, std.MessageMapConstIterator* d)
    {
        *(int*)d = *(int*)((byte*)c + 4);
        return d;
    }

    /// <summary>
    /// Element count of the tree, stored at offset 8.
    /// </summary>
    internal static unsafe uint bwa(std.MessageMapTree* c)
    {
        return *(uint*)((byte*)c + 8);
    }

    /// <summary>
    /// Stores the node returned by MessageMapLowerBoundNode for *_Keyval in d as the iterator.
    /// </summary>
    internal static unsafe std.MessageMapIterator* MessageMapLowerBound(std.MessageMapTree* c, std.MessageMapIterator* d, uint* _Keyval)
    {
        *(int*)d = (int)MessageMapLowerBoundNode(c, _Keyval);
        return d;
    }

    /// <summary>
    /// Stores the node returned by MessageMapUpperBoundNode for *_Keyval in d as the iterator.
    /// </summary>
    internal static unsafe std.MessageMapIterator* MessageMapUpperBound(std.MessageMapTree* c, std.MessageMapIterator* d, uint* _Keyval)
    {
        *(int*)d = (int)MessageMapUpperBoundNode(c, _Keyval);
        return d;
    }

    /// <summary>
    /// The key/string pair sits at offset 12 of the node the iterator holds, the same value offset
    /// as in string set nodes.
    /// </summary>
    internal static unsafe std.NumberStringPair* IteratorValue(std.MessageMapConstIterator* c)
    {
        return (std.NumberStringPair*)((byte*)(*(int*)c) + 12);
    }

    internal static unsafe std.MessageMapConstIterator* IncrementIterator(std.MessageMapConstIterator* c)
    {
        IncrementIterator((std.MessageMapUncheckedIterator*)c);
        return c;
    }

    /// <summary>
    /// True when both iterators hold the same node.
    /// </summary>
    internal static unsafe bool bwj(std.MessageMapConstIterator* c, std.MessageMapConstIterator* _Right)
    {
        return ((*(int*)c) == (*(int*)_Right));
    }

    internal static unsafe bool bwk(std.MessageMapConstIterator* c, std.MessageMapConstIterator* _Right)
    {
        return (((*(int*)c) == (*(int*)_Right)) == false);
    }

    internal static unsafe std.NumberStringPair* IteratorValue(std.MessageMapIterator* c)
    {
        return (std.NumberStringPair*)((byte*)(*(int*)c) + 12);
    }

    /// <summary>
    /// Advances the iterator in place and returns it.
    /// </summary>
    internal static unsafe std.MessageMapIterator* bwm(std.MessageMapIterator* c)
    {
        IncrementIterator((std.MessageMapUncheckedIterator*)c);
        return c;
    }

    /// <summary>
    /// Zeroes the three 32-bit words at offsets 0, 4 and 8 and returns c.
    /// </summary>
    internal static unsafe std.gm* bwn(std.gm* c)
    {
        *(uint*)c = 0;
        *(uint*)((byte*)c + 4) = 0;
        *(uint*)((byte*)c + 8) = 0;
        return c;
    }
}
