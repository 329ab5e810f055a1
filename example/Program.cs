// Calls a few of the module's functions on its own input and prints the results.
using System;
using System.Runtime.InteropServices;
using System.Text;
using M = DialogEditor.Module1;

internal static unsafe class Program
{
    /// <summary>
    /// Copies s as UTF-8 with a terminating NUL into unmanaged memory, with 64 spare bytes after
    /// it.
    /// </summary>
    private static sbyte* Text(string s)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(s + "\0");
        sbyte* p = (sbyte*)Marshal.AllocHGlobal(bytes.Length + 64);
        Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
        return p;
    }

    private static string Show(sbyte* p) => Marshal.PtrToStringAnsi((IntPtr)p);

    private static void Main()
    {
        sbyte* padded = Text("   hello dialog   ");
        // The brackets show whether any blanks are left at either end.
        Console.WriteLine("Trim: [" + Show(M.Trim(padded)) + "]");
        Console.WriteLine("ParseInt(0x1F): " + M.ParseInt(Text("0x1F")));
        Console.WriteLine("ParseInt(-42): " + M.ParseInt(Text("-42")));
        // The input is 7 UTF-8 bytes for 4 characters: ż, ó and ł take two bytes each.
        Console.WriteLine("Utf8Length(\"żółw\"): " + M.Utf8Length(Text("żółw")));
    }
}
