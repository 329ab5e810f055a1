internal partial class Module1
{
    internal static unsafe std.at* bnb(std.bf* c, std.at* d)
    {
        return d;
    }

    /// <summary>
    /// Builds a key/string pair in place at _Ptr. The int key goes at offset 0 and a string at
    /// offset 4 is moved out of _Val, which is left empty. A null _Ptr builds nothing.
    /// </summary>
    internal static unsafe void bnc(std.bv* c, std.bj* _Ptr, std.ax* _Val)
    {
        std.bj* e;
        bool f;
        std.bh* g;
        e = _Ptr;
        f = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
                // The string part is made empty before StringMoveAssign for the same reason: StringMoveAssign would
                // otherwise free whatever pointer the raw bytes held.
                g = (std.bh*)((byte*)_Ptr + 4);
                *(int*)((byte*)g + 20) = 15;
                *(int*)((byte*)g + 16) = 0;
                *(sbyte*)g = 0;
                StringMoveAssign(g, (std.bh*)((byte*)_Val + 4));
            }

            f = true;
        }
        finally
        {
            // delete(void*, void*) has an empty body, so this branch frees nothing. It is reached
            // only when the construction above threw.
            if (f == false)
            {
                delete(e, _Ptr);
            }
        }
    }

    internal static unsafe void bne(std.bv* c, std.bj* _Ptr, std.cu* _Val)
    {
        std.bj* d;
        bool e;
        d = _Ptr;
        e = false;
        try
        {
            if (_Ptr != null)
            {
                ConstructPair((std.dc*)_Ptr, (int*)_Val, (sbyte**)((byte*)_Val + 4));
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

    internal static unsafe void bnf(std.cb* c, std.bk* _Ptr, std.cv* _Val)
    {
        std.bk* d;
        bool e;
        d = _Ptr;
        e = false;
        try
        {
            if (_Ptr != null)
            {
                ConstructPair((std.dd*)_Ptr, (sbyte**)_Val, (int*)((byte*)_Val + 4));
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

    internal static unsafe ConstCollection* bng(ConstCollection* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.bj* bnh(std.bj* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void bni(std.bv* _Alval, std.bj* _Pdest, std.bj* _Src)
    {
        AllocatorConstruct(_Alval, _Pdest, _Src);
    }

    internal static unsafe std.bk* bnj(std.bk* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructPair(std.cb* _Alval, std.bk* _Pdest, std.bk* _Src)
    {
        AllocatorConstruct(_Alval, _Pdest, _Src);
    }

    /// <summary>
    /// Frees the heap buffer only when the capacity is 16 or more; inline text has nothing to free.
    /// Afterwards the string is empty with capacity 15.
    /// </summary>
    internal static unsafe void DestroyString(std.bh* _Ptr)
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
    /// Destroys the string. When bit 0 of d is set, c itself is freed as well, and the returned
    /// pointer must not be used after that.
    /// </summary>
    internal static unsafe void* bno(std.bh* c, uint d)
    {
        if (16u <= *(uint*)((byte*)c + 20))
        {
            delete(((void**)c)[0]);
        }

        *(int*)((byte*)c + 20) = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = 0;
        if ((d & 1) != 0)
        {
            delete(c);
        }

        return c;
    }

    internal static unsafe std.bj* bnp(std.bj* c, std.ax* _Right)
    {
        std.bh* d;
        *(int*)c = *(int*)_Right;
        d = (std.bh*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        *(sbyte*)d = 0;
        StringMoveAssign(d, (std.bh*)((byte*)_Right + 4));
        return c;
    }

    internal static unsafe std.bj* bnr(std.bj* c, std.cu* _Right)
    {
        ConstructPair((std.dc*)c, (int*)_Right, (sbyte**)((byte*)_Right + 4));
        return c;
    }

    internal static unsafe std.bk* ConstructPair(std.bk* c, std.cv* _Right)
    {
        ConstructPair((std.dd*)c, (sbyte**)_Right, (int*)((byte*)_Right + 4));
        return c;
    }

    /// <summary>
    /// Like bnc, but copies the source string and leaves _Val intact. Position 0 with count
    /// uint.MaxValue asks for the text to its end.
    /// </summary>
    internal static unsafe void AllocatorConstruct(std.bv* c, std.bj* _Ptr, std.bj* _Val)
    {
        std.bj* e;
        bool f;
        std.bh* g;
        e = _Ptr;
        f = false;
        try
        {
            if (_Ptr != null)
            {
                *(int*)_Ptr = *(int*)_Val;
                g = (std.bh*)((byte*)_Ptr + 4);
                *(int*)((byte*)g + 20) = 15;
                *(int*)((byte*)g + 16) = 0;
                *(sbyte*)g = 0;
                StringAssign(g, (std.bh*)((byte*)_Val + 4), 0u, uint.MaxValue);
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

    internal static unsafe std.dc* bnv(std.dc* c, int* _Val1, std.bh* _Val2)
    {
        std.bh* d;
        *(int*)c = *_Val1;
        d = (std.bh*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        *(sbyte*)d = 0;
        StringMoveAssign(d, _Val2);
        return c;
    }

    internal static unsafe sbyte** bnx(sbyte** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds a key/string pair from an int key and a NUL-terminated string. The length excludes
    /// the terminator, so "" gives 0. *_Val2 must not be null.
    /// </summary>
    internal static unsafe std.dc* ConstructPair(std.dc* c, int* _Val1, sbyte** _Val2)
    {
        sbyte* _First1;
        sbyte* _Next;
        uint _Count;
        std.bh* d;
        *(int*)c = *_Val1;
        _First1 = *(sbyte**)_Val2;
        d = (std.bh*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        *(sbyte*)d = 0;
        _Next = _First1;
        if (*_First1 != 0)
        {
            do
            {
                ++_Next;
            }
            while (*_Next != 0);
        }

        _Count = (uint)(_Next - _First1);
        StringAssign(d, _First1, _Count);
        return c;
    }

    internal static unsafe std.bj* boa(std.bj* c, std.bj* _Right)
    {
        std.bh* d;
        *(int*)c = *(int*)_Right;
        d = (std.bh*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        *(sbyte*)d = 0;
        StringAssign(d, (std.bh*)((byte*)_Right + 4), 0u, uint.MaxValue);
        return c;
    }

    internal static unsafe std.dc* boc(std.dc* c, uint* _Val1, std.bh* _Val2)
    {
        std.bh* d;
        *(int*)c = *(int*)_Val1;
        d = (std.bh*)((byte*)c + 4);
        *(int*)((byte*)d + 20) = 15;
        *(int*)((byte*)d + 16) = 0;
        ((sbyte*)d)[0] = 0;
        StringAssign(d, _Val2, 0u, uint.MaxValue);
        return c;
    }

    internal static unsafe void delete(void* c, void* d)
    {
    }

    internal static unsafe void* @new(uint __unnamed000, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// Compares _Count bytes as unsigned values and returns -1, 0 or 1. A count of 0 gives 0.
    /// Because bytes are unsigned, 0x80 sorts after 0x7F. Example: "ab" against "ac" with count 2
    /// gives -1.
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
            if (_Ch2 < c)
            {
                _Ans = -1;
            }
            else
            {
                // diff lets one pointer walk both ranges: _Next2 + diff is the matching byte of
                // _First1.
                long diff = _First1 - _First2;
                while (true)
                {
                    if ((byte)c < _Ch2)
                    {
                        _Ans = 1;
                        break;
                    }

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
    /// Compares all of c with all of _Right. _Right's text is read from the heap pointer or from
    /// the inline bytes, depending on its capacity.
    /// </summary>
    internal static unsafe int StringCompare(std.bh* c, std.bh* _Right)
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

    internal static unsafe void boh(sbyte* _Left, sbyte* _Right)
    {
        sbyte _Tmp;
        _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }

    internal static unsafe void boi(std._Iterator_base0* c, void* d)
    {
    }

    internal static unsafe std.dz* boj(std.dz* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool bok(std.dz* c, std.dz* d)
    {
        return true;
    }

    internal static unsafe bool bol(std.dz* _Left, std.dz* _Right)
    {
        return false;
    }

    internal static unsafe std.dz* bom(std.bh* c, std.dz* d)
    {
        return d;
    }

    internal static unsafe std.bh* StringAssign(std.bh* c, std.bh* _Right)
    {
        return StringAssign(c, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe std.bh* eom(std.bh* c, std.bh* _Right)
    {
        return StringAssign(c, _Right, 0u, uint.MaxValue);
    }

    /// <summary>
    /// Move-assigns the string _Right into c and leaves _Right empty. Bytes 0..15 hold the text
    /// inline, or, when the capacity at offset 20 is 16 or more, a heap pointer sits at offset 0.
    /// Offset 16 holds the length. Assigning a string to itself does nothing.
    /// </summary>
    internal static unsafe std.bh* StringMoveAssign(std.bh* c, std.bh* _Right)
    {
        if ((c) != (_Right))
        {
            if (16u <= *(uint*)((byte*)c + 20))
            {
                delete(((void**)c)[0]);
            }

            *(int*)((byte*)c + 20) = 15;
            *(int*)((byte*)c + 16) = 0;
            *(sbyte*)c = 0;
            // Inline text is copied together with its terminator, so length + 1 bytes move. A heap
            // buffer changes owner by pointer, and the source pointer is zeroed so only c refers
            // to it.
            if (*(uint*)((byte*)_Right + 20) < 16)
            {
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

        return c;
    }

    internal static unsafe std.bh* boo(std.bh* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// c is first set to the empty inline state because StringMoveAssign frees c's buffer whenever its capacity
    /// reads 16 or more, and uninitialised bytes could read that way.
    /// </summary>
    internal static unsafe std.bh* eol(std.bh* c, std.bh* _Right)
    {
        *(int*)((byte*)c + 20) = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = 0;
        StringMoveAssign(c, _Right);
        return c;
    }

    internal static unsafe void bos(std._Bool_struct* c)
    {
    }

    /// <summary>
    /// True only when _Ptr points into c's current text, from its first byte up to but not
    /// including the length. A null pointer gives false. Example: with length 5, _First + 4 is
    /// inside and _First + 5 is not.
    /// </summary>
    internal static unsafe bool StringInside(std.bh* c, sbyte* _Ptr)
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

            if (_Ptr < _Last + i)
            {
                return true;
            }
        }

        return false;
    }

    internal static unsafe uint StringSize(std.bh* c)
    {
        return *(uint*)((byte*)c + 16);
    }

    internal static unsafe sbyte* bpb(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        return (sbyte*)memmove(_First1, _First2, _Count);
    }

    internal static unsafe uint bpe(std.dz* c)
    {
        return 4294967295u;
    }

    internal static unsafe uint StringMaxSize(std.bh* c)
    {
        return 4294967294u;
    }

    /// <summary>
    /// Length of a NUL-terminated string without its terminator; "" gives 0.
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

    internal static unsafe std.bh* StringAssign(std.bh* c, sbyte* _Ptr)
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

    internal static unsafe std.bh* StringConstruct(std.bh* c, sbyte* _Ptr)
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

    internal static unsafe void FacetRegister(std.locale.facet* c)
    {
        RegisterFacet((std.locale.facet*)c);
    }

    internal static unsafe std.locale* ConstructLocale(std.locale* c, std.locale* _Right)
    {
        int _Tmp =*(int*)_Right;
        *(int*)c = _Tmp;
        LocaleIncref(_Tmp);
        return c;
    }

    internal static unsafe void bpu(std.ios_base.failure* c)
    {
        DestroyException((std.exception*)c);
    }

    internal static unsafe void bpx(std.system_error* c)
    {
        DestroyException((std.exception*)c);
    }

    internal static unsafe void DestroyRuntimeError(std.runtime_error* c)
    {
        DestroyException((std.exception*)c);
    }

    /// <summary>
    /// Sets up the stream buffer. With no _Gp the buffer is dynamic: bit value 4 is added to the
    /// mode, and _Count replaces the default allocation size of 32 only when it is larger. With
    /// _Gp, a negative _Count means 2147483647 bytes and 0 means the length of the text at _Gp.
    /// </summary>
    internal static unsafe void StrStreamBufInit(std.strstreambuf* c, long _Count, sbyte* _Gp, sbyte* _Pp, int _Mode)
    {
        ConstructStreamBuf((std.bu*)c);
        *(int*)((byte*)c + 60) = 32;
        *(int*)((byte*)c + 64) = 0;
        *(int*)((byte*)c + 68) = 0;
        *(int*)((byte*)c + 76) = 0;
        *(int*)((byte*)c + 80) = 0;
        *(int*)((byte*)c + 72) = _Mode;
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
            if (_Count < 0)
            {
                _Count2 = 2147483647;
            }
            else if (_Count == 0)
            {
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
                setg((std.bu*)c, _Gp, _Gp, _Epp);
            }
            else
            {
                if (_Pp < _Gp)
                {
                    _Pp = _Gp;
                }
                else if (_Epp < _Pp)
                {
                    _Pp = _Epp;
                }

                setp((std.bu*)c, _Pp, _Epp);
                setg((std.bu*)c, _Gp, _Gp, _Pp);
            }
        }
    }

    /// <summary>
    /// Steps the current position back one byte. This is allowed only when an earlier byte exists
    /// and _Meta is -1, equals that byte, or mode bit value 2 is clear; otherwise the result is -1.
    /// A different _Meta overwrites the byte.
    /// </summary>
    internal static unsafe int StrStreamBufPbackfail(std.strstreambuf* c, int _Meta)
    {

        if ((gptr((std.bu*)c) != null) && (gptr((std.bu*)c) > eback((std.bu*)c)))
        {
            if ((_Meta == -1) || ((byte)_Meta == (byte)gptr((std.bu*)c)[-1]) || ((*(int*)((byte*)c + 72) & 2) == 0))
            {
                gbump((std.bu*)c, -1);
                if (_Meta != -1)
                {
                    sbyte* _Next = gptr((std.bu*)c);
                    sbyte _Newch = (sbyte)_Meta;
                    if (*_Next != _Newch)
                    {
                        ((sbyte*)_Next)[0] = _Newch;
                    }
                }
                else
                {
                    return 0;
                }

                // The value is returned as an unsigned byte, so a stored 0xFF comes back as 255,
                // not -1. When _Meta is -1 the result is 0.
                return (int)((byte)_Meta);
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the next byte as 0..255, or -1 when none is left. Once reading has caught up, it
    /// extends the readable end to the furthest point written so far, tracked at offset 68.
    /// </summary>
    internal static unsafe int StrStreamBufUnderflow(std.strstreambuf* c)
    {

        if (gptr((std.bu*)c) == null)
        {
            return -1;
        }

        if (gptr((std.bu*)c) < egptr((std.bu*)c))
        {
            return (int)((byte)gptr((std.bu*)c)[0]);
        }
        else if ((pptr((std.bu*)c) != null) && ((pptr((std.bu*)c) > gptr((std.bu*)c)) || (*(sbyte**)((byte*)c + 68) > gptr((std.bu*)c))))
        {
            // Offset 68 only grows: it is raised to pptr when pptr is further.
            if (*(sbyte**)((byte*)c + 68) < pptr((std.bu*)c))
            {
                *(sbyte**)((byte*)c + 68) = pptr((std.bu*)c);
            }

            setg((std.bu*)c, eback((std.bu*)c), gptr((std.bu*)c), *(sbyte**)((byte*)c + 68));
            return (int)((byte)gptr((std.bu*)c)[0]);
        }
        else
        {
            return -1;
        }
    }

    internal static unsafe sbyte bqm(int* _Meta)
    {
        return (sbyte)(*_Meta);
    }

    internal static unsafe bool bqn(int* _Left, int* _Right)
    {
        return ((*_Left) == (*_Right));
    }

    internal static int bqo()
    {
        return -1;
    }

    internal static unsafe void StringTidy(std.bh* c)
    {
        if (16u <= *(uint*)((byte*)c + 20))
        {
            delete(((void**)c)[0]);
        }

        *(int*)((byte*)c + 20) = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = 0;
    }

    internal static unsafe std.dz* bqw(std.dz* c, std.dz* d)
    {
        return c;
    }

    internal static unsafe std.fa* bqx(std.fa* c, std.dz* _Al)
    {
        return c;
    }

    internal static unsafe std.dz* bqw(std.dz* c)
    {
        return c;
    }

    internal static unsafe void bqy(std.fa* c)
    {
    }

    internal static unsafe void bra(std.dz* c, sbyte* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe void bop(sbyte* _Left, sbyte* _Right)
    {
        *(sbyte*)_Left = *(sbyte*)_Right;
    }

    internal static unsafe std.bh* StringConstruct(std.bh* c)
    {
        *(int*)((byte*)c + 20) = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = 0;
        return c;
    }

    /// <summary>
    /// A null handle is ignored; any other value goes to CloseHandle.
    /// </summary>
    internal static unsafe void FileClose(void* file)
    {
        if (file != null)
        {
            CloseHandle((void*)file);
        }
    }

    /// <summary>
    /// SetFilePointer reports failure as 0xFFFFFFFF, and any other result counts as success. offset
    /// is a signed 32-bit distance, and origin is passed straight through as the Win32 move method.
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

    internal static unsafe void FileFindClose(void* descriptor)
    {
        if (descriptor != null)
        {
            FindClose(descriptor);
        }
    }

    /// <summary>
    /// Rewrites every '/' as '\' in place, up to the terminator, and returns the start of the
    /// string. For example, "a/b" becomes "a\b". The text must be writable.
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

                path = path + 1;
            }
            while ((nint)(*path) != 0);
        }

        return _Rval;
    }

    /// <summary>
    /// Copies into a destination sized as 4096 bytes, through strcpy_s.
    /// </summary>
    internal static unsafe void CopyToBuffer(a.ff* to, sbyte* from)
    {
        strcpy_s((sbyte*)to, 4096u, from);
    }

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
    /// Releases what offset 0 holds and clears the cached section name and position. This stops a
    /// later lookup from reusing a position into the released data.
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

    internal static unsafe sbyte* IniText(IniParser* c)
    {
        return (sbyte*)((nint)(*(int*)c));
    }

    /// <summary>
    /// Finds key_name and leaves its position in *iter. A null or empty key always fails. With an
    /// app name, the search starts at that section. The position cached at offset 136 is reused
    /// when StringEquals matches the name cached at offset 8; otherwise IniFindSection looks the section up. Without an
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
    /// Forwards with a null section name.
    /// </summary>
    internal static unsafe int IniGetInt(IniParser* c, sbyte* key_name, int def_val)
    {
        return IniGetInt(c, null, key_name, def_val);
    }

    internal static unsafe bool IniGetString(IniParser* c, sbyte* key_name, sbyte* def_val, sbyte* ret_buf, sbyte end)
    {
        return IniGetString(c, null, key_name, def_val, ret_buf, end);
    }

    internal static unsafe void IniSetString(IniParser* c, sbyte* key_name, sbyte* val)
    {
        IniSetString(c, null, key_name, val);
    }

    /// <summary>
    /// Fails when nothing is held at offset 0. Otherwise IniFindSection writes the found position into the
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

    internal static unsafe std.fm* IniStrings(IniParser* c)
    {
        return (std.fm*)((byte*)c + 156);
    }

    internal static unsafe std.fp* StringSetEqualRange(std.fn* c, std.fp* d, std.bh* _Keyval)
    {
        StringSetBounds(c, d, _Keyval);
        return d;
    }

    internal static unsafe void bsn(std.fq* c)
    {
        delete(((void**)c)[1]);
    }

    internal static unsafe std.fl* StringSetEnd(std.fn* c, std.fl* d)
    {
        *(int*)d = *(int*)((byte*)c + 4);
        return d;
    }

    internal static unsafe void bst(std.fr* c, std.fs._Node* _Ptr, uint __unnamed001)
    {
        delete((void*)_Ptr);
    }

    internal static unsafe std.fs._Node** bsv(std.fn* c)
    {
        return (std.fs._Node**)*(int*)((byte*)c + 4);
    }

    internal static unsafe std.fs._Node** bsw(std.fn* c)
    {
        return (std.fs._Node**)((byte*)(*(int*)((byte*)c + 4)) + 4);
    }

    internal static unsafe sbyte* bsx(std.fs._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 40);
    }

    internal static unsafe sbyte* bsy(std.fs._Node* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 41);
    }

    internal static unsafe std.bh* NodeValue(std.fs._Node* _Pnode)
    {
        return (std.bh*)((byte*)_Pnode + 12);
    }

    internal static unsafe std.fs._Node** bta(std.fs._Node* _Pnode)
    {
        return (std.fs._Node**)_Pnode;
    }

    internal static unsafe std.fs._Node** btb(std.fs._Node* _Pnode)
    {
        return (std.fs._Node**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.fs._Node** btc(std.fs._Node* _Pnode)
    {
        return (std.fs._Node**)((byte*)_Pnode + 8);
    }

    internal static unsafe std.fs* btd(std.fs* c, std.at* _Parg, std.bp* _Al)
    {
        std.at _Alty;
        _Alty = *_Parg;
        return c;
    }

    internal static unsafe std.fs._Node* NodeAllocate(std.fr* c, uint _Count)
    {
        return AllocateSetNodes(_Count, 0);
    }

    internal static unsafe std.fl* btf(std.fl* c, std.fs._Node* _Pnode, std.fq* _Plist)
    {
        *(int*)c = (int)_Pnode;
        return c;
    }

    internal static unsafe bool bth(std.fl* c, std.fl* _Right)
    {
        return ((*(int*)c) == (*(int*)_Right));
    }

    internal static unsafe bool bti(std.fl* c, std.fl* _Right)
    {
        return (((*(int*)c) == (*(int*)_Right)) == false);
    }

    /// <summary>
    /// Frees a whole subtree. Recursion handles the child at offset 8 while the loop follows the
    /// child at offset 0, so recursion depth grows in one direction only. A nonzero byte at offset
    /// 41 marks the sentinel and ends the walk. Each node's string at offset 12 is released before
    /// the node itself.
    /// </summary>
    internal static unsafe void EraseSubtree(std.fn* c, std.fs._Node* _Rootnode)
    {
        std.fs._Node* _Node = _Rootnode;
        if (*((sbyte*)_Rootnode + 41) == 0)
        {
            do
            {
                EraseSubtree(c, *(std.fs._Node**)((byte*)_Rootnode + 8));
                _Node = *(std.fs._Node**)_Rootnode;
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

    internal static unsafe std.fs._Node** btl(std.fn* c)
    {
        return (std.fs._Node**)((byte*)(*(int*)((byte*)c + 4)) + 8);
    }

    internal static unsafe std.bh* btn(std.fs._Node* _Pnode)
    {
        return (std.bh*)((byte*)_Pnode + 12);
    }

    internal static unsafe std.fu* btq(std.fu* c, std.at _Parg)
    {
        return c;
    }

    internal static unsafe std.bh* btr(std.bh* _Val)
    {
        return _Val;
    }

    internal static unsafe std.fl* IncrementIterator(std.fl* c)
    {
        IncrementIterator((std.fv*)c);
        return c;
    }

    internal static unsafe std.fv* bts(std.fv* c, std.fs._Node* _Pnode, std.fq* _Plist)
    {
        *(int*)c = (int)_Pnode;
        return c;
    }

    internal static unsafe std.fs._Node* btt(std.fv* c)
    {
        return (std.fs._Node*)*(int*)c;
    }

    /// <summary>
    /// Copies into a destination sized as 128 bytes, through strcpy_s.
    /// </summary>
    internal static unsafe void CopyToBuffer(a.fw* to, sbyte* from)
    {
        strcpy_s((sbyte*)to, 128u, from);
    }

    internal static unsafe std.fx* StringSetInsert(std.fn* c, std.fx* d, std.bh* _Val)
    {
        std.fr* _Palloc;
        _Palloc = (std.fr*)c;
        StringSetInsertNode(c, d, StringSetBuyNode((std.fq*)_Palloc, _Val), false);
        return d;
    }

    internal static unsafe std.fx* StringSetInsert(std.fn* c, std.fx* d, a.ei* _Val)
    {
        std.fr* _Palloc;
        _Palloc = (std.fr*)c;
        StringSetInsertNode(c, d, StringSetBuyNode((std.fq*)_Palloc, _Val), false);
        return d;
    }

    internal static unsafe std.fr* bua(std.fr* c, std.bp* d)
    {
        return c;
    }

    internal static unsafe std.fl* DecrementIterator(std.fl* c)
    {
        DecrementIterator((std.fv*)c);
        return c;
    }

    internal static unsafe uint buh(std.fn* c)
    {
        return 153391689;
    }

    internal static unsafe std.bidirectional_iterator_tag* bun(std.bidirectional_iterator_tag* c, std.fl* d)
    {
        return c;
    }

    internal static unsafe a.ei* bul(a.ei* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.fl* bup(std.fl* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.fl* bus(std.fl* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void ConstructString(std.bp* _Alval, std.bh* _Pdest, a.ei* _Src)
    {
        AllocatorConstruct(_Alval, _Pdest, _Src);
    }

    /// <summary>
    /// Constructs a string in place from the NUL-terminated text at _Val. A null _Ptr builds
    /// nothing.
    /// </summary>
    internal static unsafe void AllocatorConstruct(std.bp* c, std.bh* _Ptr, a.ei* _Val)
    {
        a.ei* _Next;
        std.bh* e;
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
                        _Next = (a.ei*)((byte*)_Next + 1);
                    }
                    while (*(sbyte*)_Next != 0);
                }

                i = (uint)((byte*)_Next - (byte*)_Val);
                StringAssign((std.bh*)_Ptr, (sbyte*)_Val, i);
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

    internal static unsafe void DestroyMessageMap(std.gi* c)
    {
        DestroyTree((std.gk*)c);
    }

    internal static unsafe uint buy(FileManager* c)
    {
        return *(uint*)c;
    }

    /// <summary>
    /// Returns the count at offset 12 minus one. A count of 0 wraps to 4294967295.
    /// </summary>
    internal static unsafe uint MessageCount(FOMsg* c)
    {
        return *(uint*)((byte*)c + 12) - 1;
    }

    internal static unsafe uint bvm(FOMsg* c)
    {
        return *(uint*)c;
    }

    internal static unsafe std.gi* bvn(FOMsg* c)
    {
        return (std.gi*)((byte*)c + 4);
    }

    internal static unsafe std.bh* StringAddAssign(std.bh* c, sbyte* _Ptr)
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
        return StringAppend((std.bh*)c, _Ptr, _Count);
    }

    internal static unsafe std.gl* MessageMapEnd(std.gk* c, std.gl* d)
    {
        *(int*)d = *(int*)((byte*)c + 4);
        return d;
    }

    internal static unsafe std.ge* MessageMapEnd(std.gk* c, std.ge* d)
    {
        *(int*)d = *(int*)((byte*)c + 4);
        return d;
    }

    internal static unsafe uint bwa(std.gk* c)
    {
        return *(uint*)((byte*)c + 8);
    }

    internal static unsafe std.gl* MessageMapLowerBound(std.gk* c, std.gl* d, uint* _Keyval)
    {
        *(int*)d = (int)MessageMapLowerBoundNode(c, _Keyval);
        return d;
    }

    internal static unsafe std.gl* MessageMapUpperBound(std.gk* c, std.gl* d, uint* _Keyval)
    {
        *(int*)d = (int)MessageMapUpperBoundNode(c, _Keyval);
        return d;
    }

    /// <summary>
    /// The node value begins at offset 12: an int key, then the string.
    /// </summary>
    internal static unsafe std.bj* IteratorValue(std.ge* c)
    {
        return (std.bj*)((byte*)(*(int*)c) + 12);
    }

    internal static unsafe std.ge* IncrementIterator(std.ge* c)
    {
        IncrementIterator((std.gv*)c);
        return c;
    }

    internal static unsafe bool bwj(std.ge* c, std.ge* _Right)
    {
        return ((*(int*)c) == (*(int*)_Right));
    }

    internal static unsafe bool bwk(std.ge* c, std.ge* _Right)
    {
        return (((*(int*)c) == (*(int*)_Right)) == false);
    }

    internal static unsafe std.bj* IteratorValue(std.gl* c)
    {
        return (std.bj*)((byte*)(*(int*)c) + 12);
    }

    internal static unsafe std.gl* bwm(std.gl* c)
    {
        IncrementIterator((std.gv*)c);
        return c;
    }

    /// <summary>
    /// Three zeroed words form the empty state.
    /// </summary>
    internal static unsafe std.gm* bwn(std.gm* c)
    {
        *(uint*)c = 0;
        *(uint*)((byte*)c + 4) = 0;
        *(uint*)((byte*)c + 8) = 0;
        return c;
    }
}
