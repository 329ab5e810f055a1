/*
 * Low-level helpers for a 32-bit native layout, mostly reached through raw byte offsets. They
 * cover number/string pairs and a narrow string that keeps its inline buffer or heap pointer at
 * offset 0, its length at 16 and its capacity at 20. They also cover a vector of C-string pointers
 * stored as first, last and end words; integer and float geometry; a table-driven checksum and xor
 * scrambling; and a random reader over a 624-word state. The rest are owners for byte arrays, file
 * handles and a mapped shared region, plus accessors for archive files and their tree indexes. The
 * pair constructors first put the string into its empty inline state and then fill it through
 * StringAssign, and CryptCrc32 reads the table that ConstructCryptManager builds.
 */
using System;
using System.Linq;

partial class Module1
{
    internal unsafe static std.MessageMapIterator* cct(std.MessageMapIterator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Builds a pair in the slot at _Ptr from the number at _Val and a char-array pointer stored 4
    /// bytes into _Val. A null _Ptr builds nothing. If construction throws, __ignoreLeaks is still
    /// false and the finally block hands the slot to delete. On a normal return the flag is set
    /// first, so the slot is kept.
    /// </summary>
    internal unsafe static void ccv(std.NumberStringPairAllocator* c, std.NumberStringPair* _Ptr, std.NumberCharArrayPair* _Val)
    {
        NativeArrays.CharArray* d;
        std.NumberStringPair* __owner = _Ptr;
        bool __ignoreLeaks = false;

        try
        {
        if (_Ptr != null)
        {
            // The word at _Val+4 is read as the array pointer itself, and the overload called next
            // scans it for its zero terminator.
            d = *(NativeArrays.CharArray**)((byte*)_Val + 4);
            ConstructPair((std.NumberStringPairBase*)_Ptr, (System.UInt32*)_Val, d);
        }
        __ignoreLeaks = true;

        }
        finally
        {
        if (!__ignoreLeaks) delete(__owner, _Ptr);
        }
    }

    /// <summary>
    /// Uses the same guarded in-place build as ccv, but the second field of _Val is a C string
    /// pointer. Its address, not its value, is passed, and the chosen ConstructPair overload
    /// dereferences it.
    /// </summary>
    internal unsafe static void AllocatorConstruct(std.NumberStringPairAllocator* c, std.NumberStringPair* _Ptr, std.NumberCStringPair* _Val)
    {
        std.NumberStringPair* __owner = _Ptr;
        bool __ignoreLeaks = false;

        try
        {
        if (_Ptr != null)
        {
            ConstructPair((std.NumberStringPairBase*)_Ptr, (System.UInt32*)_Val, (sbyte**)((byte*)_Val + 4));
        }
        __ignoreLeaks = true;
        
        }
        finally
        {
        if (!__ignoreLeaks) delete(__owner, _Ptr);
        }
    }

    /// <summary>
    /// Uses the same guard again, for a source pair whose second field points to a NarrowString to
    /// copy.
    /// </summary>
    internal unsafe static void ccx(std.NumberStringPairAllocator* c, std.NumberStringPair* _Ptr, std.NumberStringRefPair* _Val)
    {
        std.NumberStringPair* __owner = _Ptr;
        bool __ignoreLeaks = false;

        try
        {
        if (_Ptr != null)
        {
            ConstructPair(_Ptr, _Val);
        }
        __ignoreLeaks = true;

        }
        finally
        {
        if (!__ignoreLeaks) delete(__owner, _Ptr);
        }
    }

    /// <summary>
    /// Unguarded form of ccv: it builds the pair at c from _Right and returns c for chaining.
    /// </summary>
    internal unsafe static std.NumberStringPair* ccy(std.NumberStringPair* c, std.NumberCharArrayPair* _Right)
    {
        NativeArrays.CharArray* d;
        d = *(NativeArrays.CharArray**)((byte*)_Right + 4);
        ConstructPair((std.NumberStringPairBase*)c, (System.UInt32*)_Right, d);
        return c;
    }

    /// <summary>
    /// Unguarded form of AllocatorConstruct, returning c.
    /// </summary>
    internal unsafe static std.NumberStringPair* ccz(std.NumberStringPair* c, std.NumberCStringPair* _Right)
    {
        ConstructPair((std.NumberStringPairBase*)c, (System.UInt32*)_Right, (sbyte**)((byte*)_Right + 4));
        return c;
    }

    /// <summary>
    /// A pair is a 4-byte number at offset 0 followed by a NarrowString at offset 4. The number is
    /// copied as a raw word, and the string is copied through the pointer stored at _Right+4.
    /// </summary>
    internal unsafe static std.NumberStringPair* ConstructPair(std.NumberStringPair* c, std.NumberStringRefPair* _Right)
    {
        std.NarrowString* _Val_2;
        std.NarrowString* _Right_2;
        _Right_2 = *(std.NarrowString**)((byte*)_Right + 4);
        *(int*)c = *(int*)_Right;
        // Capacity 15 at +20, length 0 at +16 and a zero first byte mark an empty string that uses
        // its inline buffer. StringAssign is then applied to that state.
        _Val_2 = (std.NarrowString*)((byte*)c + 4);
        *(int*)((byte*)_Val_2 + 20) = 15;
        *(int*)((byte*)_Val_2 + 16) = 0;
        *(sbyte*)_Val_2 = (sbyte)0;
        StringAssign(_Val_2, _Right_2, 0u, uint.MaxValue);
        return c;
    }

    internal unsafe static System.UInt32* cdb(System.UInt32* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Finds the length by walking to the first zero byte. For "abc", _First stops 3 bytes on and
    /// _Count is 3, so the terminator is not counted. An empty array skips the loop and gives 0.
    /// </summary>
    internal unsafe static std.NumberStringPairBase* ConstructPair(std.NumberStringPairBase* c, System.UInt32* _Val1, NativeArrays.CharArray* _Val2)
    {
        NativeArrays.CharArray* _First;
        int _Count;
        std.NarrowString* _Val_3;
        *(System.UInt32*)c = *_Val1;
        _Val_3 = (std.NarrowString*)((byte*)c + 4);
        *(int*)((byte*)_Val_3 + 20) = 15;
        *(int*)((byte*)_Val_3 + 16) = 0;
        *(sbyte*)_Val_3 = (sbyte)0;
        _First = _Val2;
        // The do-while runs only when the first byte is nonzero, so an empty string never steps
        // past its terminator.
        if (*(sbyte*)_Val2 != 0)
        do
        _First = (NativeArrays.CharArray*)((byte*)_First + 1);
        while (*(sbyte*)_First != 0);

        _Count = (int)_First-(int)_Val2;
        StringAssign(_Val_3, (sbyte*)_Val2, (System.UInt32)_Count);
        return c;
    }

    /// <summary>
    /// Works like the overload above, except that _Val2 is the address of a C string pointer, which
    /// is read once into _P3 before scanning.
    /// </summary>
    internal unsafe static std.NumberStringPairBase* ConstructPair(std.NumberStringPairBase* c, System.UInt32* _Val1, sbyte** _Val2)
    {
        std.NarrowString* _Val_3;
        sbyte* _First_2;
        int _Count_2;
        *(System.UInt32*)c = *_Val1;
        sbyte* _P3 = *_Val2;
        sbyte* _Right_3 = _P3;
        _Val_3 = (std.NarrowString*)((byte*)c + 4);
        *(int*)((byte*)_Val_3 + 20) = 15;
        *(int*)((byte*)_Val_3 + 16) = 0;
        *(sbyte*)_Val_3 = (sbyte)0;
        _First_2 = _Right_3;
        if (*_Right_3 != 0)
        do
        _First_2++;
        while (*_First_2 != 0);

        _Count_2 = (int)_First_2-(int)_Right_3;
        StringAssign(_Val_3, _Right_3, (System.UInt32)_Count_2);
        return c;
    }

    /// <summary>
    /// Builds a pair from a separate number and an existing NarrowString, copied from offset 0.
    /// </summary>
    internal unsafe static std.NumberStringPairBase* cde(std.NumberStringPairBase* c, System.UInt32* _Val1, std.NarrowString* _Val2)
    {
        std.NarrowString* _Val_3;
        *(System.UInt32*)c = *_Val1;
        _Val_3 = (std.NarrowString*)((byte*)c + 4);
        *(int*)((byte*)_Val_3 + 20) = 15;
        *(int*)((byte*)_Val_3 + 16) = 0;
        *(sbyte*)_Val_3 = (sbyte)0;
        StringAssign(_Val_3, _Val2, 0u, uint.MaxValue);
        return c;
    }

    /// <summary>
    /// StringAppend and StringAddAssign both forward to the four-argument StringAppend with offset
    /// 0 and count uint.MaxValue, so the two behave the same.
    /// </summary>
    internal unsafe static std.NarrowString* StringAppend(std.NarrowString* c, std.NarrowString* _Right)
    {
        return StringAppend(c, _Right, 0u, uint.MaxValue);
    }

    internal unsafe static std.NarrowString* StringAddAssign(std.NarrowString* c, std.NarrowString* _Right)
    {
        return StringAppend(c, _Right, 0u, uint.MaxValue);
    }

    /// <summary>
    /// Reads the length word at offset 16, the same field the constructors set to 0.
    /// </summary>
    internal unsafe static System.UInt32 cdf(std.NarrowString* c)
    {
        return (System.UInt32)(*(int*)((byte*)c + 16));
    }

    /// <summary>
    /// Gives the integer percentage of peace out of full, truncated and clamped to 0..100. Full 200
    /// and peace 50 give 25, while peace 300 gives 150, which is clamped to 100. A zero full
    /// returns 0 before any division, and a negative ratio clamps to 0.
    /// </summary>
    internal static int Procent( int full,  int peace)
    {
        if( full == 0)
	    {
		    return 0;
	    }
        int result = (peace * 100) / full;

        if( result > 100)
		    result = 100;
	    else if( result < 0)
		    result = 0;
	    return result;
    }

    /// <summary>
    /// Computes the sum 1 + 2 + … + num, split by parity so each halving is exact. Odd 5 gives
    /// (2+1)*5 = 15, even 4 gives 16/2 + 2 = 10, and 0 gives 0. All arithmetic is unsigned 32-bit.
    /// </summary>
    internal static uint NumericalNumber( uint num)
    {
        if( (num % 2) != 0)
	    {
		    return ((num / 2) + 1) * num;
	    }
	    else
	    {
		    return (num * num / 2) + (num / 2);
	    }
    }

    /// <summary>
    /// Gives the straight-line distance, with the square root truncated toward zero by the cast.
    /// (0,0) to (3,4) gives 5, and (0,0) to (1,1) gives 1.
    /// </summary>
    internal static uint DistSqrt( int x1,  int y1,  int x2,  int y2)
    {
        int dist1 = (x1 - x2);
        return (uint) Math.Sqrt( (double) ((y1 - y2) * (y1 - y2) + dist1 * dist1) );
    }

    /// <summary>
    /// Returns true when DistGame's measure between the two points is at most dist, so the bound is
    /// inclusive.
    /// </summary>
    internal unsafe static bool CheckDist(System.UInt16 x1, System.UInt16 y1, System.UInt16 x2, System.UInt16 y2, System.UInt32 dist)
    {
        bool result;
        if (Module1.DistGame(x1, y1, x2, y2) <= dist)
            result = true;
        else
            result = false;
        return result;
    }

    /// <summary>
    /// Produces per-step increments for walking from (x1,y1) toward (x2,y2): the longer axis moves
    /// 1 per step and the shorter moves a fraction. From (0,0) to (10,-5), dx is 10 and dy is 5, so
    /// sy becomes 0.5 and is then negated to -0.5, while sx stays 1.
    /// </summary>
    internal unsafe static void GetStepsXY(float* sx, float* sy, int x1, int y1, int x2, int y2)
    {
        float modfy;
        float dx = Math.Abs(x2 - x1);
        modfy = Math.Abs(y2 - y1);
        *sx = 1f;
        *sy = 1f;
        // Ties go to the else branch. Equal points give 0/0 there, which is NaN in float
        // arithmetic.
        if (dx < modfy)
            *sx = dx / modfy;
        else
            *sy = modfy / dx;
        // Signs are applied last, after both magnitudes are set.
        if (x2 < x1)
            *sx = -*sx;
        if (y2 < y1)
            *sy = -*sy;
    }

    /// <summary>
    /// With deq 90, the step (1, 0) becomes about (0, 1), and a negative deq turns the other way.
    /// </summary>
    internal unsafe static void ChangeStepsXY(float* sx, float* sy, float deq)
    {
        float cosDeq;
        float cosValue;
        float sinValue;
        float rad;
        float newSx;
        float oldSx;
        float sinDeq;

        // Turns (sx, sy) by deq degrees; the new y takes the x from before the turn.
        // deq is in degrees; 90 becomes about 1.5708 radians.
        rad = (float)(deq * 3.1415927410125732 / 180.0);
        cosDeq = cos(rad);
        cosValue = cosDeq;
        sinDeq = sin(rad);
        sinValue = sinDeq;
        oldSx = *sx;
        newSx = (float)((double)*sx * cosValue - (double)*sy * sinValue);
        *sx = newSx;
        sinValue = sinDeq;
        cosValue = cosDeq;
        *sy = (float)((double)*sy * cosValue + (double)oldSx * sinValue);
    }

    /// <summary>
    /// Tests whether the segment from (x1,y1) to (x2,y2) reaches inside the circle, taking points
    /// as p1 + t*d for t in 0..1. lenSq, proj and dist are a, b and c of |p1 + t*d - centre|² - r²
    /// = a t² + b t + c. The test asks whether that quadratic goes negative anywhere on 0..1.
    /// </summary>
    internal unsafe static bool IntersectCircleLine(int cx, int cy, int radius, int x1, int y1, int x2, int y2)
    {
        int lx;
        int ly;
        int dx;
        int dy;
        int lenSq;
        int proj;
        int dist;
        int negProj;
        lx = x1 - cx;
        ly = y1 - cy;
        // lx is x1 - cx, so this reduces to x2 - x1, the segment's direction.
        dx = x2 - lx - cx;
        dy = y2 - ly - cy;
        lenSq = dy * dy + dx * dx;
        // The shift binds after the addition, so proj is twice the dot product of direction and
        // start offset.
        proj = dy * ly + dx * lx << 1;
        dist = ly * ly - radius * radius + lx * lx;
        negProj = -proj;
        // The quadratic's minimum lies before t = 0, so only the start point matters: it is inside
        // when c < 0.
        if (negProj < 0)
            return dist < 0;
        // The minimum lies within the segment, so the test is 4ac - b² < 0. For circle (0,0) r 5
        // and segment (-10,0) to (10,0): a 400, b -400, c 75, so 120000 - 160000 < 0 and the
        // result is true.
        if (negProj < lenSq << 1)
            return (dist * lenSq << 2) - proj * proj < 0;
        // The minimum lies past t = 1, so only the end point is tested, with value a + b + c.
        return dist + proj + lenSq < 0;
    }

    /// <summary>
    /// Returns the Win32 double-click interval in milliseconds.
    /// </summary>
    internal unsafe static System.UInt32 GetDoubleClickTicks()
    {
        return GetDoubleClickTime();
    }


    /// <summary>
    /// The first word holds the FILE handle. It is closed and zeroed, so a second call finds 0 and
    /// does nothing.
    /// </summary>
    internal unsafe static void DestroyFileLogger(FileLogger* c)
    {
        System.UInt32 _P1 = *(System.UInt32*)c;
        if (_P1 != 0)
        {
            fclose(_P1);
            *(System.UInt32*)c = 0;
        }
    }

    /// <summary>
    /// Closes the handle at offset 8, which InterprocessAttach stores, before the one at offset 4,
    /// skipping any that is 0.
    /// </summary>
    internal unsafe static void InterprocessClose(InterprocessData* c)
    {
        System.UInt32 _P1;
        System.UInt32 _P2 = *(System.UInt32*)((byte*)c + 8);
        if (_P2 != 0)
        {
            CloseHandle(_P2);
        }
        _P1 = *(System.UInt32*)((byte*)c + 4);
        if (_P1 != 0)
        {
            CloseHandle(_P1);
        }
        *(System.UInt32*)((byte*)c + 8) = 0;
        *(System.UInt32*)((byte*)c + 12) = 0;
    }


    /// <summary>
    /// map_file is stored before the view is mapped, so InterprocessClose closes it even on false.
    /// The view maps the whole object with access flag 2 only long enough to read its second word
    /// into offset 4. InterprocessRefresh runs only when that word is nonzero.
    /// </summary>
    internal unsafe static bool InterprocessAttach(InterprocessData* c, void* map_file)
    {
        void* file_view;
        // A null mapping returns false and leaves c untouched.
        if (map_file == null) return false;
        *(System.UInt32*)((byte*)c + 8) = (System.UInt32)map_file;
        *(System.UInt32*)((byte*)c + 12) = 0;
        file_view = MapViewOfFile(map_file, 2u, 0u, 0u, 0u);
        if (file_view != null)
        {
            *(System.UInt32*)((byte*)c + 4) = *((System.UInt32*)file_view + 1);
            UnmapViewOfFile(file_view);
            if (*(System.UInt32*)((byte*)c + 4) != 0)
            {
                return InterprocessRefresh(c);
            }
        }
        return false;
    }

    /// <summary>
    /// Translates a condition pair into animation codes. Cond 2 writes only *anim2ko, cond 3 writes
    /// only *anim2dead, and any other cond writes neither, so both outputs keep their earlier
    /// values.
    /// </summary>
    internal unsafe static void Deprecated_CondExtToAnim2(Byte cond, Byte cond_ext, System.UInt32* anim2ko, System.UInt32* anim2dead)
    {
        if (cond == 2)
        {
            // cond_ext 2 selects 86, and every other extension, including 0, selects 87.
            if (cond_ext == 2)
            {
                *anim2ko = 86;
            }
            else
            {
                *anim2ko = 87;
            }
        }
        else if (cond == 3)
        {
            // Extensions 11 and 12 share 118, and values outside 1..13 fall back to 102, the same
            // code as 1.
            switch (cond_ext)
            {
                case 1:
                    *anim2dead = 102;
                    break;
                case 2:
                    *anim2dead = 103;
                    break;
                case 3:
                    *anim2dead = 112;
                    break;
                case 4:
                    *anim2dead = 110;
                    break;
                case 5:
                    *anim2dead = 111;
                    break;
                case 6:
                    *anim2dead = 113;
                    break;
                case 7:
                    *anim2dead = 114;
                    break;
                case 8:
                    *anim2dead = 115;
                    break;
                case 9:
                    *anim2dead = 117;
                    break;
                case 10:
                    *anim2dead = 116;
                    break;
                case 11:
                    *anim2dead = 118;
                    break;
                case 12:
                    *anim2dead = 118;
                    break;
                case 13:
                    *anim2dead = 119;
                    break;
                default:
                    *anim2dead = 102;
                    break;
            }
        }
    }

    /// <summary>
    /// Assigns a C string to c by measuring it up to its zero byte and forwarding that length, so
    /// "hi" passes 2 and the terminator is not copied by count.
    /// </summary>
    internal unsafe static std.NarrowString* blp(std.NarrowString* c, sbyte* _Ptr)
    {
        sbyte* _First;
        int _Count;
        _First = _Ptr;
        if (*_Ptr != 0)
        do
        _First++;
        while (*_First != 0);

        _Count = (int)_First-(int)_Ptr;
        return StringAssign(c, _Ptr, (System.UInt32)_Count);
    }

    /// <summary>
    /// The vector is three words holding the first, last and end-of-storage pointers, all null when
    /// empty.
    /// </summary>
    internal unsafe static std.kf* ConstructCStringVector(std.kf* c)
    {
        *(int*)c = 0;
        *(int*)((byte*)c + 4) = 0;
        *(int*)((byte*)c + 8) = 0;
        return c;
    }

    /// <summary>
    /// Frees the storage, if any, after orphaning iterators, then resets all three words, leaving a
    /// valid empty vector. An already empty vector only gets the reset. cef does the same.
    /// </summary>
    internal unsafe static void cdw(std.kf* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAll((std._Container_base0*)c);
            delete(*(void**)c);
        }
        *(int*)c = 0;
        *(int*)((byte*)c + 4) = 0;
        *(int*)((byte*)c + 8) = 0;
    }

    /// <summary>
    /// Gives the element count as (last - first) bytes shifted right by 2, since each slot is a
    /// 4-byte pointer, so 12 bytes gives 3.
    /// </summary>
    internal unsafe static System.UInt32 cdy(std.kf* c)
    {
        return (System.UInt32)(*(int*)((byte*)c + 4) - *(int*)c >> 2);
    }

    /// <summary>
    /// Slot _Pos lives _Pos*4 bytes past first, so index 2 is 8 bytes in.
    /// </summary>
    internal unsafe static sbyte** cdz(std.kf* c, System.UInt32 _Pos)
    {
        return (sbyte**)((int)(_Pos * 4)+*(int*)c);
    }

    /// <summary>
    /// Returns the begin iterator, holding the first pointer.
    /// </summary>
    internal unsafe static std.ki* ceb(std.kf* c, std.ki* d)
    {
        *(int*)d = *(int*)c;
        return d;
    }

    /// <summary>
    /// Returns the end iterator, holding the last pointer.
    /// </summary>
    internal unsafe static std.ki* cec(std.kf* c, std.ki* d)
    {
        *(int*)d = *(int*)((byte*)c + 4);
        return d;
    }

    internal unsafe static void cef(std.kf* c)
    {
        if (*(int*)c != 0)
        {
            OrphanAll((std._Container_base0*)c);
            delete(*(void**)c);
        }
        *(int*)c = 0;
        *(int*)((byte*)c + 4) = 0;
        *(int*)((byte*)c + 8) = 0;
    }

    /// <summary>
    /// Sets the three words to null. The allocator argument is not read.
    /// </summary>
    internal unsafe static std.kj* ceg(std.kj* c, std.kg* _Al)
    {
        *(int*)c = 0;
        *(int*)((byte*)c + 4) = 0;
        *(int*)((byte*)c + 8) = 0;
        return c;
    }

    internal unsafe static void ceh(std.kj* c)
    {
    }

    internal unsafe static std.kg* cei(std.kg* c)
    {
        return c;
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal unsafe static std.kg* cei(std.kg* c, std.kg* d)
    {
        return c;
    }

    /// <summary>
    /// Gives the capacity in slots, measured to end-of-storage rather than to last.
    /// </summary>
    internal unsafe static System.UInt32 cel(std.kf* c)
    {
        return (System.UInt32)(*(int*)((byte*)c + 8) - *(int*)c >> 2);
    }

    /// <summary>
    /// The fixed limit 1073741823 is 2^30 - 1, and times the 4-byte slot size it stays under 2^32.
    /// </summary>
    internal unsafe static System.UInt32 cen(std.kf* c)
    {
        return 1073741823u;
    }

    internal unsafe static void ceo(std.kf* c, sbyte** _First, sbyte** _Last)
    {
    }

    /// <summary>
    /// Picks a new capacity for at least _Count slots. It grows by half the current capacity, so 10
    /// becomes 15, and takes _Count if that is larger, so a request of 20 gives 20. From capacity 0
    /// the half is 0, so _Count is used.
    /// </summary>
    internal unsafe static System.UInt32 CStringVectorGrowTo(std.kf* c, System.UInt32 _Count)
    {
        System.UInt32 half;
        System.UInt32 capacity;
        System.UInt32 newCapacity;
        capacity = (System.UInt32)(*(int*)((byte*)c + 8) - *(int*)c >> 2);
        half = capacity >> 1;
        // If adding half would pass the 1073741823 cap, the growth drops to 0, so _Count alone
        // decides.
        if (1073741823u - half < capacity)
            newCapacity = 0;
        else
            newCapacity = half + capacity;
        if (newCapacity < _Count)
            newCapacity = _Count;
        return newCapacity;
    }

    /// <summary>
    /// Frees the storage block. The count argument is not used.
    /// </summary>
    internal unsafe static void cer(std.kg* c, sbyte** _Ptr, System.UInt32 __unnamed001)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Makes an iterator holding _Parg. The owning vector pointer is not stored, and cex does the
    /// same.
    /// </summary>
    internal unsafe static std.ki* ces(std.ki* c, sbyte** _Parg, std._Container_base0* _Pvector)
    {
        *(sbyte***)c = _Parg;
        return c;
    }

    /// <summary>
    /// Moves the iterator by _Off slots, which is _Off*4 bytes, and a negative _Off moves back. cey
    /// does the same.
    /// </summary>
    internal unsafe static std.ki* cet(std.ki* c, int _Off)
    {
        *(int*)c = *(int*)c + (_Off << 2);
        return c;
    }

    /// <summary>
    /// Iterators compare by their stored pointer only: ceu tests inequality and cez tests equality.
    /// </summary>
    internal unsafe static bool ceu(std.ka* c, std.ka* _Right)
    {
        return (byte)(*(int*)c != *(int*)_Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Allocates room for _Count pointers through AllocateCStrings.
    /// </summary>
    internal unsafe static sbyte** cev(std.kg* c, System.UInt32 _Count)
    {
        return AllocateCStrings(_Count, 0);
    }

    internal unsafe static System.UInt32 cew(std.kg* c)
    {
        return 1073741823u;
    }

    internal unsafe static std.ka* cex(std.ka* c, sbyte** _Parg, std._Container_base0* _Pvector)
    {
        *(sbyte***)c = _Parg;
        return c;
    }

    internal unsafe static std.ka* cey(std.ka* c, int _Off)
    {
        *(int*)c = *(int*)c + (_Off << 2);
        return c;
    }

    internal unsafe static bool cez(std.ka* c, std.ka* _Right)
    {
        return (byte)(*(int*)c == *(int*)_Right ? 1 : 0) != 0;
    }

    internal unsafe static void cfa(std.ka* c, std.ka* d)
    {
    }

    /// <summary>
    /// The size passed must match the buffer size of the target type: 8192 here, 4096 in the next
    /// overload and 32 in CopyToBuffer's 32-byte one.
    /// </summary>
    internal unsafe static void AppendToBuffer(NativeArrays.CharArray8192* to, sbyte* from)
    {
        strcat_s((sbyte*)to, 8192u, from);
    }

    internal unsafe static void AppendToBuffer(NativeArrays.CharArray4096* to, sbyte* from)
    {
        strcat_s((sbyte*)to, 4096u, from);
    }

    /// <summary>
    /// Copies the pointers in [_First, _Last) to _Dest with memmove, so overlapping ranges copy
    /// correctly. It returns the slot just past the last one written, so 3 pointers move 12 bytes
    /// and the result is _Dest plus 12 bytes.
    /// </summary>
    internal unsafe static sbyte** cfe(sbyte** _First, sbyte** _Last, sbyte** _Dest)
    {
        System.UInt32 _Count;
        // Rebuilds the byte count from the slot count as (bytes >> 2) * 4.
        _Count = (System.UInt32)((int)_Last-(int)_First >> 2)*4;
        memmove(_Dest, _First, _Count);
        return (sbyte**)((int)_Count+(int)_Dest);
    }

    /// <summary>
    /// Makes the same copy as cfe. memmove returns its destination, so adding _Count gives the end
    /// of the copied range.
    /// </summary>
    internal unsafe static sbyte** cff(std.kf* c, sbyte** _First, sbyte** _Last, sbyte** _Ptr)
    {
        System.UInt32 _Count;
        _Count = (System.UInt32)((int)_Last-(int)_First >> 2)*4;
        return (sbyte**)((int)memmove(_Ptr, _First, _Count)+(int)_Count);
    }

    internal unsafe static void cfg(sbyte** _First, sbyte** _Last, std.kg* _Al)
    {
    }

    /// <summary>
    /// Always returns null.
    /// </summary>
    internal unsafe static sbyte** cfi(sbyte** c)
    {
        return null;
    }

    /// <summary>
    /// Returns a default tag value, the type that the four-argument cfe and cfg take as a
    /// parameter.
    /// </summary>
    internal unsafe static std._Scalar_ptr_iterator_tag cfj(sbyte** c, sbyte** d)
    {
        std._Scalar_ptr_iterator_tag agg_result = default(std._Scalar_ptr_iterator_tag);
        return agg_result;
    }

    internal unsafe static sbyte** cfe(sbyte** _First, sbyte** _Last, sbyte** _Dest, std._Scalar_ptr_iterator_tag __unnamed003)
    {
        System.UInt32 _Count;
        _Count = (System.UInt32)((int)_Last-(int)_First >> 2)*4;
        memmove(_Dest, _First, _Count);
        return (sbyte**)((int)_Count+(int)_Dest);
    }

    internal unsafe static sbyte** cfl(sbyte** _First, sbyte** _Last, sbyte** _Dest, std.kg* _Al)
    {
        System.UInt32 _Count;
        _Count = (System.UInt32)((int)_Last-(int)_First >> 2)*4;
        return (sbyte**)((int)memmove(_Dest, _First, _Count)+(int)_Count);
    }

    internal unsafe static void cfg(sbyte** _First, sbyte** _Last, std.kg* _Al, std._Scalar_ptr_iterator_tag __unnamed003)
    {
    }

    /// <summary>
    /// Writes the pointer *_Val into _Count consecutive slots from _Dest. A count of 0 writes
    /// nothing.
    /// </summary>
    internal unsafe static void cfm(sbyte** _Dest, System.UInt32 _Count, sbyte** _Val)
    {
        if ((System.UInt32)0 < _Count)
        do
        {
            *_Dest = *_Val;
            _Count--;
            _Dest = _Dest+1;
        }
        while (_Count > 0);
    }

    /// <summary>
    /// Makes the same memmove copy as cff. The allocator, value and tag arguments are ignored.
    /// </summary>
    internal unsafe static sbyte** cfn(sbyte** _First, sbyte** _Last, sbyte** _Dest, std.kg* __unnamed003, sbyte** __unnamed004, std._Scalar_ptr_iterator_tag __unnamed005)
    {
        System.UInt32 _Count;
        _Count = (System.UInt32)((int)_Last-(int)_First >> 2)*4;
        return (sbyte**)((int)memmove(_Dest, _First, _Count)+(int)_Count);
    }

    internal unsafe static void cfo(std.StringConstIterator* c, std.StringConstIterator* d)
    {
    }

    /// <summary>
    /// Gives the distance between two string iterators in chars, as the difference of their stored
    /// pointers.
    /// </summary>
    internal unsafe static int cfp(std.StringConstIterator* c, std.StringConstIterator* _Right)
    {
        int agg_result;

        agg_result = *(int*)c - *(int*)_Right;
        return agg_result;
    }

    /// <summary>
    /// Moves the iterator by _Off chars, and cft does the same for the mutable iterator.
    /// </summary>
    internal unsafe static std.StringConstIterator* cfs(std.StringConstIterator* c, int _Off)
    {
        *(int*)c = *(int*)c + _Off;
        return c;
    }

    internal unsafe static std.StringIterator* cft(std.StringIterator* c, int _Off)
    {
        *(int*)c = *(int*)c + _Off;
        return c;
    }

    /// <summary>
    /// Stores _Parg. The owning string pointer is not kept, and cfw does the same.
    /// </summary>
    internal unsafe static std.StringConstIterator* cfv(std.StringConstIterator* c, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        *(sbyte**)c = _Parg;
        return c;
    }

    internal unsafe static std.StringIterator* cfw(std.StringIterator* c, sbyte* _Parg, std._Container_base0* _Pstring)
    {
        *(sbyte**)c = _Parg;
        return c;
    }

    /// <summary>
    /// Builds the begin iterator of a string. When the capacity at offset 20 is 16 or more, the
    /// text lives on the heap and offset 0 holds its pointer. Otherwise the text sits inline at
    /// offset 0, as in a fresh string with capacity 15.
    /// </summary>
    internal unsafe static std.StringIterator* cfx(std.NarrowString* c, std.StringIterator* d)
    {
        sbyte* _Ptr;
        if (16u <= *(System.UInt32*)((byte*)c + 20))
            _Ptr = *(sbyte**)c;
        else
            _Ptr = (sbyte*)c;
        *(sbyte**)d = _Ptr;
        return d;
    }


    /// <summary>
    /// Calls the ANSI MessageBoxA with the same arguments and returns its result.
    /// </summary>
    internal unsafe static int MessageBox(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, System.UInt32 uType)
    {
        int result;
        result = MessageBoxA(hWnd, lpText, lpCaption, uType);
        return result;
    }

    /// <summary>
    /// Calls the ANSI SetCurrentDirectoryA, whose BOOL result comes back as an int that is nonzero
    /// on success.
    /// </summary>
    internal unsafe static int SetCurrentDirectory(sbyte* lpPathName)
    {
        int result;
        result = SetCurrentDirectoryA(lpPathName);
        return result;
    }

    /// <summary>
    /// These trig and modulo helpers work pairwise alike: sinf and sin, cosf and cos, fmodf and
    /// fmod, atan2 and atan2f. The trig ones compute in double and narrow the result to float.
    /// </summary>
    internal static float sinf(Single _X)
    {
        return (float)Math.Sin((double)_X);
    }

    internal static  float sin(float _X)
    {
        return (float) Math.Sin(_X);
    }

    internal static float cosf(float _X)
    {
        return (float)Math.Cos((double)_X);
    }

    internal static float cos(float _X)
    {
        return (float)Math.Cos((double)_X);
    }

    internal static float fmodf(Single _X, Single _Y)
    {
        // The % operator on floats keeps the sign of _X, so -7 % 3 is -1.
        return _X % _Y;
    }

    internal static float fmod(float _X, float _Y)
    {
        return _X % _Y;
    }

    internal static float atan2(float _Y, float _X)
    {
        // Returns the angle of the point (_X, _Y) in radians, in the range -π..π.
        return (float) Math.Atan2( (double) _Y, (double) _X);
    }

    internal static float atan2f(float _Y, float _X)
    {
        return (float)Math.Atan2((double)_Y, (double)_X);
    }

    /// <summary>
    /// Returns a value in minimum..maximum inclusive. The state is 624 words, and the read index
    /// sits just past them at 2496 (624 × 4 bytes). RandomizerGenerate refills them once the index
    /// reaches 624.
    /// </summary>
    internal unsafe static int RandomizerNext(Randomizer* c, int minimum, int maximum)
    {
        System.UInt32 y;
        int next;
        int _P3;
        // Once all 624 words have been read, RandomizerGenerate is called before the next read.
        if (*(int*)((byte*)c + 2496) >= 624)
        {
            RandomizerGenerate(c);
        }
        next = *(int*)((byte*)c + 2496);
        y = *(System.UInt32*)((byte*)c + next * 4);
        *(int*)((byte*)c + 2496) = next + 1;
        // The word is tempered by xor-shift steps before use, and the stored state word is left
        // unchanged.
        y = y ^ y >> 11;
        y = y ^ (y & 4282013869u) << 7;
        y = y ^ (y & 4294958988u) << 15;
        // -2.3283064365386963E-10 is -1/2^32, so this is minus the tempered value's fraction of
        // 2^32 times the range, a value in (-range, 0]. With minimum 1 and maximum 6, a tempered
        // value of 2^31 gives -3, and minimum - (-3) returns 4.
        _P3 = (int)((y >> 18 ^ y) * -2.3283064365386963E-10 * (double)(maximum-minimum+1));
        return minimum-_P3;
    }

    /// <summary>
    /// Wraps _time64, which returns the seconds since the epoch as 64 bits and also writes them
    /// through _Time when it is not null.
    /// </summary>
    internal unsafe static long cgc( long* _Time)
    {
        return ( _time64(_Time));
    }

    internal unsafe static void RandomizerSeed(Randomizer* c)
    {
        // Seeds from the current time, cut to its low 32 bits.
        RandomizerSeed(c, (System.UInt32)_time64(null));
    }

    /// <summary>
    /// Seeds the same way as RandomizerSeed(c) and returns c, so it can serve as a constructor.
    /// </summary>
    internal unsafe static Randomizer* cgd(Randomizer* c)
    {
        RandomizerSeed(c, (System.UInt32)_time64(null));
        return c;
    }

    /// <summary>
    /// Fills 256 four-byte entries starting at c. Each entry is its index shifted right eight
    /// times, xoring the constant whenever the low bit is set. It must be built before CryptCrc32
    /// reads it.
    /// </summary>
    internal unsafe static CryptManager* ConstructCryptManager(CryptManager* c)
    {
        System.UInt32 index;
        System.UInt32 value;
        System.UInt32 crc;
        System.UInt32 bit;

        index = 0;
        do
        {
            // Index 0 stays 0 through all eight shifts, because its low bit is never set, so entry
            // 0 is 0.
            value = index;
            bit = 8u;
            do
            {
                if ((value & 1) != 0)
                    crc = value >> 1 ^ 3988292384u;
                else
                    crc = value >> 1;
                value = crc;
                --bit;
            }
            while (bit != 0);
            *(System.UInt32*)((byte*)c + index * 4) = crc;

            ++index;
        }
        while (index < 256);
        return c;
    }

    /// <summary>
    /// Computes a table-driven checksum starting from 0. Each byte selects a table entry by the low
    /// byte of crc xored with the data byte, and that entry is xored with crc shifted right by 8. A
    /// zero len returns 0 without reading the table.
    /// </summary>
    internal unsafe static System.UInt32 CryptCrc32(CryptManager* c, System.Byte* data, System.UInt32 len)
    {
        System.UInt32 crc;
        crc = 0;
        if (len != 0)
        do
        {
            --len;
            crc = *(System.UInt32*)((byte*)c + ((System.Byte)crc ^ *data) * 4) ^ crc >> 8;
            ++data;
            // This xor is applied after every byte, not once at the end, so each step's result
            // feeds the next byte's table index.
            crc ^= 0xD202EF8D;
        }
        while (len != 0);
        return crc;
    }


    /// <summary>
    /// Running form: it continues from *crc and leaves the result there. Feeding data in chunks
    /// gives the same value as one call on the whole buffer when *crc starts at 0. A zero len
    /// leaves *crc unchanged.
    /// </summary>
    internal unsafe static void CryptCrc32(CryptManager* c, System.Byte* data, System.UInt32 len, System.UInt32* crc)
    {
        if (len != 0)
        do
        {
            --len;
            // The old value is captured so that the table index and the shift both use it before
            // *crc is overwritten.
            System.UInt32 _P2 = *crc;

            *crc = *(System.UInt32*)((byte*)c + ((Byte)_P2 ^ *data) * 4) ^ _P2 >> 8;
            ++data;
            *crc = *crc ^ 0xD202EF8D;
        }
        while (len != 0);
    }

    /// <summary>
    /// Gives the plain sum of the bytes as unsigned values, wrapping at 2^32, so bytes 1, 2 and 255
    /// give 258. The table is not used.
    /// </summary>
    internal unsafe static System.UInt32 CryptChecksum(CryptManager* c, System.Byte* data, System.UInt32 len)
    {
        System.UInt32 sum;
        sum = 0;
        if (len != 0)
        do
        {
            --len;
            sum = *data + sum;
            ++data;
        }
        while (len != 0);
        return sum;
    }

    /// <summary>
    /// Xors each byte with the key, restarting the key from its start every xor_len bytes. Running
    /// it again with the same key restores the data, and len 0 does nothing.
    /// </summary>
    internal unsafe static void CryptXor(CryptManager* c, System.SByte* data, System.UInt32 len, System.SByte* xor_key, System.UInt32 xor_len)
    {
        System.UInt32 keyPos;
        System.UInt32 pos;

        keyPos = 0;
        pos = 0;
        if ((System.UInt32)0 < len)
        do
        {
            // The wrap check comes before the read, so keyPos is below xor_len at each read
            // whenever xor_len is nonzero.
            if (keyPos >= xor_len)
                keyPos = 0;
            data[pos] = (System.SByte)(xor_key[keyPos] ^ data[pos]);
            ++pos;
            ++keyPos;
        }
        while (pos < len);
    }


    /// <summary>
    /// Position-dependent variant for text. Byte i has (5 + i) * i * 5 subtracted and is then xored
    /// with the repeating key. The result is written back only if it is printable 32..126 or in
    /// -64..-1; otherwise the byte keeps its old value.
    /// </summary>
    internal unsafe static void CryptXorText(CryptManager* c, System.SByte* data, System.UInt32 len, System.SByte* xor_key, System.UInt32 xor_len)
    {
        SByte* cur;
        int bias;
        System.UInt32 index;
        System.SByte value;
        System.UInt32 keyPos;

        keyPos = 0;
        index = 0;
        if ((System.UInt32)0 < len)
        {
            cur = data;
            // bias + cur equals 5 + (cur - data), which is 5 + index. So at index 1 the
            // subtraction is 6 * 1 * 5 = 30, and at index 0 it is 0.
            bias = 5 - (int)data;
            do
            {
                if (keyPos >= xor_len)
                    keyPos = 0;
                value = (System.SByte)(*cur - (bias + (int)cur) * (int)index * 5 ^ xor_key[keyPos]);
                // (Byte)(value + 64) <= 63 holds exactly for values -64..-1. Control bytes 0..31
                // and values 127 through -65 fail both tests and are not written.
                if (value >= 32 && value <= 126 || (Byte)(value + 64) <= 63u)
                    *cur = value;
                ++index;
                ++cur;
                ++keyPos;
            }
            while (index < len);
        }
    }


    internal unsafe static void InitializeGlobalByteArray()
    {
        // Registers DestroyGlobalByteArray with _atexit_m so it runs at exit. Nothing is allocated
        // here.
        _atexit_m((delegate*<void>)&DestroyGlobalByteArray);
    }

    /// <summary>
    /// Takes ownership of ptr, which may be null.
    /// </summary>
    internal unsafe static ArrayOwner* ConstructArrayOwner(ArrayOwner* c, System.Byte* ptr)
    {
        *(System.Byte**)c = ptr;
        return c;
    }

    /// <summary>
    /// Frees the owned array with DeleteArray when it is set. The slot itself is not cleared.
    /// </summary>
    internal unsafe static void DestroyArrayOwner(ArrayOwner* c)
    {
        System.Byte* _P1;
        _P1 = *(System.Byte**)c;
        if (_P1 != null)
        {
            DeleteArray(_P1);
        }
    }

    internal unsafe static Byte* ArrayOwnerGet(ArrayOwner* c)
    {
        return *(Byte**)c;
    }

    /// <summary>
    /// Hands ownership over: the slot is cleared so DestroyArrayOwner will not free the returned
    /// pointer.
    /// </summary>
    internal unsafe static System.Byte* ArrayOwnerRelease(ArrayOwner* c)
    {
        System.Byte* result;

        result = *(System.Byte**)c;
        *(System.Byte**)c = null;
        return result;
    }

    /// <summary>
    /// Passing the pointer already held keeps it alive, while a different pointer frees the old one
    /// first. Passing null frees the current array and leaves the owner empty.
    /// </summary>
    internal unsafe static void ArrayOwnerReset(ArrayOwner* c, System.Byte* ptr)
    {
        System.Byte* _P1;
        _P1 = *(System.Byte**)c;
        if (ptr != _P1 && _P1 != null)
        {
            DeleteArray(_P1);
        }
        *(System.Byte**)c = ptr;
    }

    /// <summary>
    /// Tests the slot as a 32-bit word, matching the 4-byte pointers used throughout this layout.
    /// </summary>
    internal unsafe static bool ArrayOwnerIsSet(ArrayOwner* c)
    {
        bool result;
        if (*(int*)c == 0)
            result = false;
        else
            result = true;
        return result;
    }

    internal unsafe static void CopyToBuffer(NativeArrays.CharArray32* to, sbyte* from)
    {
        strcpy_s((sbyte*)to, 32u, from);
    }

    /// <summary>
    /// The size is stored at offset 12 and is read without touching the file.
    /// </summary>
    internal unsafe static int FileGetSize(CFile* c)
    {
        return *(int*)((byte*)c + 12);
    }

    internal unsafe static int PlainFileGetPos(CPlainFile* c)
    {
        int result;

        // SetFilePointer with distance 0 and method 1, FILE_CURRENT, moves nothing and returns the
        // current offset. Subtracting the start offset stored at +8 gives the position within this
        // file, so an offset of 1000 with a start of 800 reports 200.
        result = (int)SetFilePointer(*(void**)((byte*)c + 4), 0, 0, 1) - *(int*)((byte*)c + 8);
        return result;
    }

    /// <summary>
    /// Packed files track their position in a counter at offset 28 instead of asking the handle.
    /// </summary>
    internal unsafe static int PackedFileGetPos(CPackedFile* c)
    {
        return *(int*)((byte*)c + 28);
    }

    /// <summary>
    /// Restarts decompression from the beginning. inflateReset resets the zlib stream at offset 32,
    /// and the handle at +4 is moved back to the start offset at +8. The position counter at +28
    /// and the words at +32 and +36 are then zeroed.
    /// </summary>
    internal unsafe static void PackedFileRewind(C_Z_PackedFile* c)
    {
        z_stream_s* stream;

        stream = (z_stream_s*)((byte*)c + 32);
        inflateReset(stream);
        FileSetPointer(*(void**)((byte*)c + 4), *(int*)((byte*)c + 8), 0);
        *(int*)((byte*)c + 28) = 0;
        *(int*)stream = 0;
        *(int*)((byte*)c + 36) = 0;
    }

    /// <summary>
    /// The name string sits at offset 20 inside the object, and the returned pointer points there
    /// rather than to a copy. ZipFileName uses the same offset.
    /// </summary>
    internal unsafe static std.NarrowString* DatFileName(FalloutDatFile* c)
    {
        return (std.NarrowString*)((byte*)c + 20);
    }

    internal unsafe static std.NarrowString* ZipFileName(ZipFile* c)
    {
        return (std.NarrowString*)((byte*)c + 20);
    }

    /// <summary>
    /// Forwards to the matching DestroyTree, as cid does for the zip index.
    /// </summary>
    internal unsafe static void DestroyDatIndex(std.DatIndex* c)
    {
        DestroyTree((std.DatIndexTree*)c);
    }

    internal unsafe static void cid(std.ZipIndex* c)
    {
        DestroyTree((std.ZipIndexTree*)c);
    }

    /// <summary>
    /// Tidies a string in place. It frees the heap buffer when the capacity at +20 is 16 or more,
    /// then restores the empty inline state: capacity 15, length 0 and a zero first byte. cii, cip
    /// and ciq do the same for their types.
    /// </summary>
    internal unsafe static void cih(std.lc* c) 
    {
        std.lc* _Res;
        _Res = (std.lc*)((byte*)c + 20);
        if (16u <= *(System.UInt32*)_Res)
            delete(*(void**)c);
        *(int*)_Res = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = (sbyte)0;
    }

    internal unsafe static void cii(std.ld* c)
    {
        std.ld* _Res;
        _Res = (std.ld*)((byte*)c + 20);
        if (16u <= *(System.UInt32*)_Res)
            delete(*(void**)c);
        *(int*)_Res = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = (sbyte)0;
    }

    /// <summary>
    /// Each output is optional, and a null pointer skips it. The three 64-bit times are read from
    /// offsets 56, 64 and 72, the same offsets ZipFileGetTime uses.
    /// </summary>
    internal unsafe static void DatFileGetTime(FalloutDatFile* c, ulong* create, ulong* access, ulong* write)
    {
        if (create != null)
        {
            *create = *(ulong*)((byte*)c + 56);
        }
        if (access != null)
        {
            *access = *(ulong*)((byte*)c + 64);
        }
        if (write != null)
        {
            *write = *(ulong*)((byte*)c + 72);
        }
    }

    internal unsafe static void cip(std.le* c)
    {
        std.le* _Res;
        _Res = (std.le*)((byte*)c + 20);
        if (16u <= *(System.UInt32*)_Res)
            delete(*(void**)c);
        *(int*)_Res = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = (sbyte)0;
    }

    internal unsafe static void ciq(std.lf* c)
    {
        std.lf* _Res;
        _Res = (std.lf*)((byte*)c + 20);
        if (16u <= *(System.UInt32*)_Res)
            delete(*(void**)c);
        *(int*)_Res = 15;
        *(int*)((byte*)c + 16) = 0;
        *(sbyte*)c = (sbyte)0;
    }

    internal unsafe static void ZipFileGetTime(ZipFile* c, ulong* create, ulong* access, ulong* write)
    {
        if (create != null)
        {
            *create = *(ulong*)((byte*)c + 56);
        }
        if (access != null)
        {
            *access = *(ulong*)((byte*)c + 64);
        }
        if (write != null)
        {
            *write = *(ulong*)((byte*)c + 72);
        }
    }

    /// <summary>
    /// Measures _Ptr up to its zero byte and forwards that length to the five-argument
    /// StringCompare, so "" passes 0.
    /// </summary>
    internal unsafe static int StringCompare(std.NarrowString* c, System.UInt32 _Off, System.UInt32 _N0, sbyte* _Ptr)
    {
        sbyte* _First;
        System.UInt32 _Count;

        _First = _Ptr;
        if (*_Ptr != 0)
        do
        _First++;
        while (*_First != 0);

        _Count = (System.UInt32)((int)(_First) - (int)(_Ptr));
        return StringCompare(c, _Off, _N0, _Ptr, _Count);
    }

    /// <summary>
    /// The end iterator points at the tree's head node, stored at offset 4, the same word cjr
    /// returns. cjd does the same for the zip tree.
    /// </summary>
    internal unsafe static std.DatIndexIterator* DatIndexEnd(std.DatIndexTree* c, std.DatIndexIterator* d)
    {
        *(void**)d = *(void**)((byte*)c + 4);
        return d;
    }

    internal unsafe static std.ZipIndexIterator* cjd(std.ZipIndexTree* c, std.ZipIndexIterator* d)
    {
        *(void**)d = *(void**)((byte*)c + 4);
        return d;
    }

    /// <summary>
    /// The entry lives 12 bytes into a node, the same place cju reads the key string from, so the
    /// key is the entry's first member.
    /// </summary>
    internal unsafe static std.DatIndexEntry* IteratorValue(std.DatIndexIterator* c)
    {
        return (std.DatIndexEntry*)(*(byte**)c + 3*4);
    }

    /// <summary>
    /// Steps to the next node through the unchecked iterator and returns c for chaining.
    /// </summary>
    internal unsafe static std.DatIndexIterator* IncrementIterator(std.DatIndexIterator* c)
    {
        IncrementIterator((std.DatIndexUncheckedIterator*)c);
        return c;
    }

    /// <summary>
    /// Const iterators compare by node pointer: cji and cjm test equality, cjj and cjn test
    /// inequality.
    /// </summary>
    internal unsafe static bool cji(std.DatIndexConstIterator* c, std.DatIndexConstIterator* _Right)
    {
        return (byte)(*(int*)c == *(int*)_Right ? 1 : 0) != 0;
    }

    internal unsafe static bool cjj(std.DatIndexConstIterator* c, std.DatIndexConstIterator* _Right)
    {
        return (byte)(*(int*)c != *(int*)_Right ? 1 : 0) != 0;
    }

    internal unsafe static std.ZipIndexEntry* IteratorValue(std.ZipIndexIterator* c)
    {
        return (std.ZipIndexEntry*)(*(byte**)c + 3*4);
    }

    internal unsafe static std.ZipIndexIterator* IncrementIterator(std.ZipIndexIterator* c)
    {
        IncrementIterator((std.ZipIndexUncheckedIterator*)c);
        return c;
    }

    internal unsafe static bool cjm(std.ZipIndexConstIterator* c, std.ZipIndexConstIterator* _Right)
    {
        return (byte)(*(int*)c == *(int*)_Right ? 1 : 0) != 0;
    }

    internal unsafe static bool cjn(std.ZipIndexConstIterator* c, std.ZipIndexConstIterator* _Right)
    {
        return (byte)(*(int*)c != *(int*)_Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Stores the node that DatIndexFindNode returns into d and returns d. ZipIndexFind does the
    /// same for the zip tree.
    /// </summary>
    internal unsafe static std.DatIndexIterator* DatIndexFind(std.DatIndexTree* c, std.DatIndexIterator* d, std.NarrowString* _Keyval)
    {
        *(void**)d = DatIndexFindNode(c, _Keyval);
        return d;
    }

    internal unsafe static std.DatIndexTreeVal._Node** cjr(std.DatIndexTree* c)
    {
        return (std.DatIndexTreeVal._Node**)*(void**)((byte*)c + 4);
    }

    /// <summary>
    /// Frees the block whose pointer sits at offset 4.
    /// </summary>
    internal unsafe static void cjt(std.lq* c)
    {
        delete(*(void**)((byte*)c + 4));
    }

    internal unsafe static std.NarrowString* cju(std.DatIndexTreeVal._Node* _Pnode)
    {
        return (std.NarrowString*)((byte*)_Pnode+3*4);
    }

    internal unsafe static std.lm* cjv(std.lm* c)
    {
        return c;
    }

    internal unsafe static std.ZipIndexIterator* ZipIndexFind(std.ZipIndexTree* c, std.ZipIndexIterator* d, std.NarrowString* _Keyval)
    {
        *(void**)d = ZipIndexFindNode(c, _Keyval);
        return d;
    }

}
