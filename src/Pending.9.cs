// Placeholders of issue 9 (clock, random, geometry, sync, desktop): replaced when that issue lands.
internal partial class Module1
{
    internal static bool GameTickPaused;
    internal static uint LastGameTick;
    internal static uint SkipGameTick;
    internal static int AcceleratorNum;
    internal static uint AcceleratorLastTick;
    internal static uint AcceleratorAccelerate;
    internal static uint timeGetTime() => throw new System.NotImplementedException("issue 9");
    internal static uint timeEndPeriod(uint uPeriod) => throw new System.NotImplementedException("issue 9");
    internal static uint GetDoubleClickTime() => throw new System.NotImplementedException("issue 9");
    internal static unsafe void* CreateEventA(int lpEventAttributes, int bManualReset, int bInitialState, int lpName) => throw new System.NotImplementedException("issue 9");
    internal static unsafe int InitializeCriticalSectionAndSpinCount(_RTL_CRITICAL_SECTION* lpCriticalSection, uint dwSpinCount) => throw new System.NotImplementedException("issue 9");
    internal static unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection) => throw new System.NotImplementedException("issue 9");
    internal static unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* lpCriticalSection) => throw new System.NotImplementedException("issue 9");
    internal static unsafe int MessageBoxA(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType) => throw new System.NotImplementedException("issue 9");
    internal static unsafe int SetCurrentDirectoryA(sbyte* lpPathName) => throw new System.NotImplementedException("issue 9");
    internal static unsafe void cga(Randomizer* c) => throw new System.NotImplementedException("issue 9");
    internal static unsafe void cgb(Randomizer* c, uint _Seed) => throw new System.NotImplementedException("issue 9");
    internal static uint DistGame(ushort x1, ushort y1, ushort x2, ushort y2) => throw new System.NotImplementedException("issue 9");
}
