// Win32 GetPrivateProfileIntA / GetPrivateProfileStringA (kernel32), which Dialogs.cs calls: they
// read the INI file named in the call (a path as given; a missing file reads as empty) through the
// module's own IniParser lookups, so section and key match without regard to case. The forms that
// list section or key names (a null section or key) are not given.
using System.IO;
using System.Runtime.InteropServices;

internal partial class Module1
{
    // Loads the file into a zeroed IniParser of 168 bytes (stackalloc comes zeroed); IniUnload
    // releases it.
    private static unsafe void ProfileLoad(IniParser* ini, sbyte* lpFileName)
    {
        string path = Marshal.PtrToStringAnsi((System.IntPtr)lpFileName);
        byte[] bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        byte* text = (byte*)NewArray((uint)bytes.Length + 1);
        Marshal.Copy(bytes, 0, (System.IntPtr)text, bytes.Length);
        text[bytes.Length] = 0;
        *(byte**)ini = text;
        *(uint*)((byte*)ini + 4) = (uint)bytes.Length;
    }

    // The value's decimal integer; a missing key gives nDefault.
    internal static unsafe uint GetPrivateProfileIntA(sbyte* lpAppName, sbyte* lpKeyName, int nDefault, sbyte* lpFileName)
    {
        byte* ini = stackalloc byte[168];
        ProfileLoad((IniParser*)ini, lpFileName);
        int result = IniGetInt((IniParser*)ini, lpAppName, lpKeyName, nDefault);
        IniUnload((IniParser*)ini);
        return (uint)result;
    }

    // The value without blanks around it or one pair of enclosing quotes; a missing key gives
    // lpDefault (null: empty) without its trailing blanks. At most nSize - 1 bytes are copied, then
    // a NUL; the count copied is returned.
    internal static unsafe uint GetPrivateProfileStringA(sbyte* lpAppName, sbyte* lpKeyName, sbyte* lpDefault, sbyte* lpReturnedString, uint nSize, sbyte* lpFileName)
    {
        byte* ini = stackalloc byte[168];
        ProfileLoad((IniParser*)ini, lpFileName);
        sbyte empty = 0;
        sbyte* from = lpDefault != null ? lpDefault : &empty;
        uint count = DialogEditor.Module1.StringLength(from);
        uint iter;
        if (IniFindValue((IniParser*)ini, lpAppName, lpKeyName, &iter))
        {
            from = *(sbyte**)ini + iter;
            count = IniValueEnd((IniParser*)ini, iter, 0) - iter;
            if (count >= 2 && (*from == '"' || *from == '\'') && from[count - 1] == *from)
            {
                from++;
                count -= 2;
            }
        }
        else
        {
            while (count > 0 && from[count - 1] == ' ')
            {
                count--;
            }
        }
        if (nSize == 0)
        {
            count = 0;
        }
        else
        {
            if (count > nSize - 1)
            {
                count = nSize - 1;
            }
            memmove(lpReturnedString, from, count);
            lpReturnedString[count] = 0;
        }
        IniUnload((IniParser*)ini);
        return count;
    }
}
