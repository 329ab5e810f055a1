// Placeholders of issue 6 (INI settings): replaced when that issue lands.
internal partial class Module1
{
    internal static unsafe bool brr(IniParser* c, sbyte* app_name, uint* iter) => throw new System.NotImplementedException("issue 6");
    internal static unsafe bool brs(IniParser* c, sbyte* key_name, uint* iter) => throw new System.NotImplementedException("issue 6");
    internal static unsafe int bru(IniParser* c, sbyte* app_name, sbyte* key_name, int def_val) => throw new System.NotImplementedException("issue 6");
    internal static unsafe bool brv(IniParser* c, sbyte* app_name, sbyte* key_name, sbyte* def_val, sbyte* ret_buf, sbyte end) => throw new System.NotImplementedException("issue 6");
    internal static unsafe void brw(IniParser* c, sbyte* app_name, sbyte* key_name, sbyte* val) => throw new System.NotImplementedException("issue 6");
    internal static unsafe uint GetPrivateProfileIntA(sbyte* lpAppName, sbyte* lpKeyName, int nDefault, sbyte* lpFileName) => throw new System.NotImplementedException("issue 6");
    internal static unsafe uint GetPrivateProfileStringA(sbyte* lpAppName, sbyte* lpKeyName, sbyte* lpDefault, sbyte* lpReturnedString, uint nSize, sbyte* lpFileName) => throw new System.NotImplementedException("issue 6");
}
