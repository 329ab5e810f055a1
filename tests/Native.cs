// Helpers the tests share: native memory and C strings, freed by the module's own delete.
using System.Text;

internal static unsafe class Native
{
    // Zeroed native memory from the module's operator new.
    internal static byte* Alloc(int size)
    {
        byte* p = (byte*)Module1.@new((uint)size);
        for (int i = 0; i < size; i++)
        {
            p[i] = 0;
        }
        return p;
    }

    // A NUL-terminated copy of s in a buffer of at least size bytes.
    internal static sbyte* Text(string s, int size = 0)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(s);
        byte* p = Alloc(System.Math.Max(size, bytes.Length + 1));
        for (int i = 0; i < bytes.Length; i++)
        {
            p[i] = bytes[i];
        }
        return (sbyte*)p;
    }

    internal static string Str(sbyte* p)
    {
        int n = 0;
        while (p[n] != 0)
        {
            n++;
        }
        return Encoding.UTF8.GetString((byte*)p, n);
    }

    internal static string Str(sbyte* p, int length) => Encoding.UTF8.GetString((byte*)p, length);
}
