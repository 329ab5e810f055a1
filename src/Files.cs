internal partial class Module1
{
    /// <summary>
    /// Reads len bytes of the file into buf through ReadFile, the count read in *read; true on
    /// success (a read at the end of the file succeeds with *read 0).
    /// </summary>
    internal static unsafe bool FileRead(int file, uint buf, uint len, uint* read)
    {
        return ReadFile((void*)file, (void*)buf, len, read, null) != 0;
    }

    /// <summary>
    /// Refreshes the copy of the other process's data. InterprocessData is 16 bytes: +0 not used
    /// here, +4 the mutex the other process shares in the map's second word, +8 the map, +12 the
    /// map's first word as last read. Under the mutex the map is viewed for reading
    /// (FILE_MAP_READ 4) and its first word copied to +12. False when the mutex or the view cannot
    /// be had; +12 then keeps its value.
    /// </summary>
    internal static unsafe bool InterprocessRefresh(InterprocessData* c)
    {
        void* mutex = *(void**)((byte*)c + 4);
        if (WaitForSingleObject(mutex, 0xFFFFFFFFu) != 0)
        {
            return false;
        }
        uint* view = (uint*)MapViewOfFile(*(void**)((byte*)c + 8), 4u, 0u, 0u, 0u);
        if (view != null)
        {
            *(uint*)((byte*)c + 12) = *view;
            UnmapViewOfFile(view);
        }
        ReleaseMutex(mutex);
        return view != null;
    }
}
