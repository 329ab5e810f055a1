// The MSVC basic_string members the module calls: assign, append and compare of the 28-byte
// narrow string, substring assign of the wide one, and the string/int pair.
internal partial class Module1
{
    // The 16 bytes at +0 hold the text inline while the capacity (+20) is below 16 / unit (unit 1
    // narrow, 2 wide), else a heap pointer; the length is at +16.
    internal static unsafe byte* StringChars(void* s, uint unit)
    {
        return *(uint*)((byte*)s + 20) < 16 / unit ? (byte*)s : *(byte**)s;
    }

    // _Eos: sets the length and writes the terminator after it.
    internal static unsafe void StringEos(void* s, uint length, uint unit)
    {
        *(uint*)((byte*)s + 16) = length;
        byte* end = StringChars(s, unit) + length * unit;
        end[0] = 0;
        end[unit - 1] = 0;
    }

    // _Grow: makes room for newSize characters, keeping the text; false (and the string emptied)
    // when newSize is 0. _Copy picks the new capacity: newSize with the low bits set, or half
    // again the old capacity when that is more, at most max.
    internal static unsafe bool StringGrow(void* s, uint newSize, uint unit, uint max)
    {
        if (max < newSize)
        {
            throw new System.ArgumentException("string too long");
        }

        uint capacity = *(uint*)((byte*)s + 20);
        if (capacity < newSize)
        {
            uint newCapacity = newSize | (16 / unit - 1);
            if (max < newCapacity)
            {
                newCapacity = newSize;
            }
            else if (newCapacity / 3 < capacity / 2)
            {
                newCapacity = capacity <= max - capacity / 2 ? capacity + capacity / 2 : max;
            }

            byte* chars = (byte*)@new((newCapacity + 1) * unit);
            uint length = *(uint*)((byte*)s + 16);
            memmove(chars, StringChars(s, unit), length * unit);
            if (16 / unit <= capacity)
            {
                delete(*(void**)s);
            }

            *(byte**)s = chars;
            *(uint*)((byte*)s + 20) = newCapacity;
            StringEos(s, length, unit);
        }
        else if (newSize == 0)
        {
            StringEos(s, 0, unit);
        }

        return newSize != 0;
    }

    // assign(_Right, _Roff, _Count) for either width; a string assigned a part of itself never
    // grows, so that part only moves to the front.
    internal static unsafe void StringAssign(void* s, void* right, uint pos, uint count, uint unit, uint max)
    {
        uint size = *(uint*)((byte*)right + 16);
        if (size < pos)
        {
            throw new System.ArgumentOutOfRangeException("_Roff", "invalid string position");
        }

        uint num = size - pos < count ? size - pos : count;
        if (StringGrow(s, num, unit, max))
        {
            memmove(StringChars(s, unit), StringChars(right, unit) + pos * unit, num * unit);
            StringEos(s, num, unit);
        }
    }

    internal static unsafe std.NarrowString* StringAssign(std.NarrowString* c, sbyte* _Ptr, uint _Count)
    {
        if (StringInside(c, _Ptr))
        {
            return StringAssign(c, c, (uint)((byte*)_Ptr - StringChars(c, 1)), _Count);
        }

        if (StringGrow(c, _Count, 1, StringMaxSize(c)))
        {
            memmove(StringChars(c, 1), _Ptr, _Count);
            StringEos(c, _Count, 1);
        }

        return c;
    }

    internal static unsafe std.NarrowString* StringAssign(std.NarrowString* c, std.NarrowString* _Right, uint _Roff, uint _Count)
    {
        StringAssign(c, _Right, _Roff, _Count, 1, StringMaxSize(c));
        return c;
    }

    internal static unsafe std.NarrowString* StringAppend(std.NarrowString* c, sbyte* _Ptr, uint _Count)
    {
        if (StringInside(c, _Ptr))
        {
            return StringAppend(c, c, (uint)((byte*)_Ptr - StringChars(c, 1)), _Count);
        }

        uint size = *(uint*)((byte*)c + 16);
        if (uint.MaxValue - size <= _Count)
        {
            throw new System.ArgumentException("string too long");
        }

        if (_Count != 0 && StringGrow(c, size + _Count, 1, StringMaxSize(c)))
        {
            memmove(StringChars(c, 1) + size, _Ptr, _Count);
            StringEos(c, size + _Count, 1);
        }

        return c;
    }

    // _Right may be c itself: its text is read after the growth.
    internal static unsafe std.NarrowString* StringAppend(std.NarrowString* c, std.NarrowString* _Right, uint _Roff, uint _Count)
    {
        uint rightSize = *(uint*)((byte*)_Right + 16);
        if (rightSize < _Roff)
        {
            throw new System.ArgumentOutOfRangeException("_Roff", "invalid string position");
        }

        if (rightSize - _Roff < _Count)
        {
            _Count = rightSize - _Roff;
        }

        uint size = *(uint*)((byte*)c + 16);
        if (uint.MaxValue - size <= _Count)
        {
            throw new System.ArgumentException("string too long");
        }

        if (_Count != 0 && StringGrow(c, size + _Count, 1, StringMaxSize(c)))
        {
            memmove(StringChars(c, 1) + size, StringChars(_Right, 1) + _Roff, _Count);
            StringEos(c, size + _Count, 1);
        }

        return c;
    }

    // compare(_Off, _N0, _Ptr, _Count): _N0 is clipped to what follows _Off; equal leading bytes
    // leave the shorter one less.
    internal static unsafe int StringCompare(std.NarrowString* c, uint _Off, uint _N0, sbyte* _Ptr, uint _Count)
    {
        uint size = *(uint*)((byte*)c + 16);
        if (size < _Off)
        {
            throw new System.ArgumentOutOfRangeException("_Off", "invalid string position");
        }

        if (size - _Off < _N0)
        {
            _N0 = size - _Off;
        }

        int answer = CompareChars((sbyte*)StringChars(c, 1) + _Off, _Ptr, _N0 < _Count ? _N0 : _Count);
        return answer != 0 ? answer : _N0 < _Count ? -1 : _N0 == _Count ? 0 : 1;
    }

    internal static unsafe std.WideString* WideStringAssign(std.WideString* c, std.WideString* _Right, uint _Roff, uint _Count)
    {
        StringAssign(c, _Right, _Roff, _Count, 2, DialogEditor.Module1.WideStringMaxSize(c));
        return c;
    }

    // The pair of string (+0) and int (+28), copied into raw memory at _Pdest.
    internal static unsafe void AllocatorConstruct(std.StringIntPairAllocator* _Alval, std.StringIntPair* _Pdest, std.StringIntPair* _Src)
    {
        if (_Pdest != null)
        {
            StringAssign(StringConstruct((std.NarrowString*)_Pdest), (std.NarrowString*)_Src, 0u, uint.MaxValue);
            *(int*)((byte*)_Pdest + 28) = *(int*)((byte*)_Src + 28);
        }
    }

    internal static unsafe std.StringIntPairBase* ConstructPair(std.StringIntPairBase* c, sbyte** _Val1, int* _Val2)
    {
        StringConstruct((std.NarrowString*)c, *_Val1);
        *(int*)((byte*)c + 28) = *_Val2;
        return c;
    }
}
