// Placeholders of issue 8 (files, packed data, shared memory): replaced when that issue lands.
internal partial class Module1
{
    internal static unsafe int CloseHandle(void* hObject) => throw new System.NotImplementedException("issue 8");
    internal static unsafe int CloseHandle(int hObject) => throw new System.NotImplementedException("issue 8");
    internal static unsafe int CloseHandle(uint hObject) => throw new System.NotImplementedException("issue 8");
    internal static unsafe uint SetFilePointer(void* hFile, int lDistanceToMove, int lpDistanceToMoveHigh, uint dwMoveMethod) => throw new System.NotImplementedException("issue 8");
    internal static unsafe int FindClose(void* hFindFile) => throw new System.NotImplementedException("issue 8");
    internal static unsafe void* MapViewOfFile(void* hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap) => throw new System.NotImplementedException("issue 8");
    internal static unsafe int UnmapViewOfFile(void* lpBaseAddress) => throw new System.NotImplementedException("issue 8");
    internal static unsafe bool FileRead(int file, uint buf, uint len, uint* read) => throw new System.NotImplementedException("issue 8");
    internal static unsafe int inflate(z_stream_s* strm, int flush) => throw new System.NotImplementedException("issue 8");
    internal static unsafe int inflateReset(z_stream_s* strm) => throw new System.NotImplementedException("issue 8");
    internal static unsafe bool cds(InterprocessData* c) => throw new System.NotImplementedException("issue 8");
}
