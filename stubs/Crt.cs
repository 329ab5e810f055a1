// The MSVC C runtime and operator new/delete the module links against. Where glibc has the same
// function it is called for real through DllImport; the rest are small stand-ins with MSVC's
// documented results.
using System.Runtime.InteropServices;

internal partial class Module1
{
    [DllImport("libc")]
    private static extern unsafe void* malloc(uint size);

    [DllImport("libc")]
    private static extern unsafe void free(void* ptr);

    [DllImport("libc")]
    internal static extern unsafe void* memmove(void* dest, void* src, uint count);

    // C long is 32 bits in both MSVC and a 32-bit glibc.
    [DllImport("libc")]
    internal static extern unsafe int strtol(sbyte* str, sbyte** endptr, int radix);

    [DllImport("libc")]
    internal static extern unsafe uint strtoul(sbyte* str, sbyte** endptr, int radix);

    [DllImport("libc")]
    internal static extern unsafe int atoi(sbyte* str);

    [DllImport("libc", EntryPoint = "atoll")]
    internal static extern unsafe long _atoi64(sbyte* str);

    [DllImport("libc")]
    internal static extern unsafe sbyte* strstr(sbyte* str, sbyte* strSearch);

    // The FILE* is kept as a 32-bit value by its callers.
    [DllImport("libc")]
    internal static extern int fclose(uint stream);

    // operator new / operator delete, on the C heap.
    internal static unsafe void* @new(uint size)
    {
        return malloc(size);
    }

    internal static unsafe void delete(void* ptr)
    {
        free(ptr);
    }

    // operator new[]; its caller keeps the pointer as a 32-bit int.
    internal static unsafe int NewArray(uint size)
    {
        return (int)malloc(size);
    }

    // operator delete[], called with the pointer as a 32-bit value or as a byte pointer.
    internal static unsafe void DeleteArray(uint ptr)
    {
        free((void*)ptr);
    }

    internal static unsafe void DeleteArray(byte* ptr)
    {
        free(ptr);
    }

    // _Allocate(count, (T*)0): room for count elements; the second argument is always 0.
    // A set node is 44 bytes: three links, the 28-byte string at +12, colour +40, nil +41.
    internal static unsafe std.fs._Node* AllocateSetNodes(uint _Count, int unused)
    {
        return (std.fs._Node*)@new(_Count * 44);
    }

    internal static unsafe sbyte** AllocateCStrings(uint _Count, int unused)
    {
        return (sbyte**)@new(_Count * 4);
    }

    internal static unsafe TemplateVar** AllocateTemplateVars(uint _Count, int unused)
    {
        return (TemplateVar**)@new(_Count * 4);
    }

    // A name-map node is 48 bytes: three links, a 32-byte value at +12, colour +44, nil +45.
    internal static unsafe std.NameMapTreeVal._Node* AllocateNameMapNodes(uint _Count, int unused)
    {
        return (std.NameMapTreeVal._Node*)@new(_Count * 48);
    }

    internal static unsafe char* AllocateWideChars(uint _Count, int unused)
    {
        return (char*)@new(_Count * 2);
    }

    // _Container_base0::_Orphan_all: a release build tracks no iterators.
    internal static unsafe void OrphanAll(std._Container_base0* c)
    {
    }

    // _time64: seconds since 1970, also stored through a non-null pointer.
    internal static unsafe long _time64(long* timer)
    {
        long now = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        if (timer != null)
        {
            *timer = now;
        }
        return now;
    }

    // strcpy_s: 0 on success; EINVAL (22) for a null or empty destination or a null source, ERANGE
    // (34) when the source does not fit. On either error a usable destination is left empty.
    internal static unsafe int strcpy_s(sbyte* dest, uint size, sbyte* src)
    {
        if (dest == null || size == 0)
        {
            return 22;
        }
        if (src == null)
        {
            *dest = 0;
            return 22;
        }
        for (uint i = 0; i < size; i++)
        {
            if ((dest[i] = src[i]) == 0)
            {
                return 0;
            }
        }
        *dest = 0;
        return 34;
    }

    // strcat_s: as strcpy_s, appending after the text already in the destination; a destination
    // with no terminator within size is EINVAL.
    internal static unsafe int strcat_s(sbyte* dest, uint size, sbyte* src)
    {
        if (dest == null || size == 0)
        {
            return 22;
        }
        uint length = 0;
        while (length < size && dest[length] != 0)
        {
            length++;
        }
        if (src == null || length == size)
        {
            *dest = 0;
            return 22;
        }
        int result = strcpy_s(dest + length, size - length, src);
        if (result != 0)
        {
            *dest = 0;
        }
        return result;
    }
}
