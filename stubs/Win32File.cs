// The kernel32 file, search, mapping and mutex calls the module makes (CloseHandle, SetFilePointer,
// ReadFile, FindClose, MapViewOfFile, UnmapViewOfFile, WaitForSingleObject, ReleaseMutex), done
// for real on glibc: a HANDLE is a file descriptor, a file mapping handle the descriptor of a file
// or shared-memory object, a search handle the descriptor of the directory searched, and a mutex
// handle a descriptor held with flock.
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
    private static class PosixFile
    {
        [DllImport("libc")]
        internal static extern int close(int fd);

        // off_t is 32 bits in a 32-bit glibc, as the module's offsets are.
        [DllImport("libc")]
        internal static extern int lseek(int fd, int offset, int whence);

        [DllImport("libc")]
        internal static extern unsafe int read(int fd, void* buf, uint count);

        [DllImport("libc")]
        internal static extern unsafe int fstat(int fd, byte* buf);

        [DllImport("libc")]
        internal static extern unsafe void* mmap(void* addr, uint length, int prot, int flags, int fd, int offset);

        [DllImport("libc")]
        internal static extern unsafe int munmap(void* addr, uint length);

        [DllImport("libc")]
        internal static extern int flock(int fd, int operation);
    }

    // munmap needs the length of each view MapViewOfFile made.
    private static readonly Dictionary<long, uint> MappedViews = new Dictionary<long, uint>();

    internal static unsafe int CloseHandle(void* hObject)
    {
        return PosixFile.close((int)hObject) == 0 ? 1 : 0;
    }

    internal static int CloseHandle(int hObject)
    {
        return PosixFile.close(hObject) == 0 ? 1 : 0;
    }

    internal static int CloseHandle(uint hObject)
    {
        return PosixFile.close((int)hObject) == 0 ? 1 : 0;
    }

    internal static unsafe int FindClose(void* hFindFile)
    {
        return PosixFile.close((int)hFindFile) == 0 ? 1 : 0;
    }

    /// <summary>
    /// The move methods FILE_BEGIN, FILE_CURRENT and FILE_END are SEEK_SET, SEEK_CUR and SEEK_END.
    /// Returns the new position, or INVALID_SET_FILE_POINTER (0xFFFFFFFF) when lseek fails.
    /// </summary>
    internal static unsafe uint SetFilePointer(void* hFile, int lDistanceToMove, int lpDistanceToMoveHigh, uint dwMoveMethod)
    {
        return (uint)PosixFile.lseek((int)hFile, lDistanceToMove, (int)dwMoveMethod);
    }

    internal static unsafe int ReadFile(void* hFile, void* lpBuffer, uint nNumberOfBytesToRead, uint* lpNumberOfBytesRead, void* lpOverlapped)
    {
        int count = PosixFile.read((int)hFile, lpBuffer, nNumberOfBytesToRead);
        *lpNumberOfBytesRead = count < 0 ? 0u : (uint)count;
        return count < 0 ? 0 : 1;
    }

    /// <summary>
    /// FILE_MAP_WRITE (2) maps for reading and writing, any other access for reading only; the view
    /// is shared with every other mapping of the object. 0 bytes maps from the offset to the end of
    /// the object. NULL on failure.
    /// </summary>
    internal static unsafe void* MapViewOfFile(void* hFileMappingObject, uint dwDesiredAccess, uint dwFileOffsetHigh, uint dwFileOffsetLow, uint dwNumberOfBytesToMap)
    {
        if (dwNumberOfBytesToMap == 0)
        {
            // A 32-bit glibc's struct stat (i386 and armhf alike) holds st_size at +44.
            byte* status = stackalloc byte[128];
            if (PosixFile.fstat((int)hFileMappingObject, status) != 0)
            {
                return null;
            }
            dwNumberOfBytesToMap = (uint)(*(int*)(status + 44) - (int)dwFileOffsetLow);
        }
        // PROT_READ 1, PROT_WRITE 2, MAP_SHARED 1.
        void* view = PosixFile.mmap(null, dwNumberOfBytesToMap, (dwDesiredAccess & 2u) != 0 ? 3 : 1, 1, (int)hFileMappingObject, (int)dwFileOffsetLow);
        if (view == (void*)-1)
        {
            return null;
        }
        MappedViews[(long)view] = dwNumberOfBytesToMap;
        return view;
    }

    internal static unsafe int UnmapViewOfFile(void* lpBaseAddress)
    {
        uint length;
        if (!MappedViews.TryGetValue((long)lpBaseAddress, out length))
        {
            return 0;
        }
        MappedViews.Remove((long)lpBaseAddress);
        return PosixFile.munmap(lpBaseAddress, length) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Takes the mutex, an exclusive flock (LOCK_EX 2) that waits as long as another process holds
    /// it: WAIT_OBJECT_0 (0), or WAIT_FAILED (0xFFFFFFFF) for a bad handle. Only INFINITE is waited.
    /// </summary>
    internal static unsafe uint WaitForSingleObject(void* hHandle, uint dwMilliseconds)
    {
        return PosixFile.flock((int)hHandle, 2) == 0 ? 0u : 0xFFFFFFFFu;
    }

    // LOCK_UN 8.
    internal static unsafe int ReleaseMutex(void* hMutex)
    {
        return PosixFile.flock((int)hMutex, 8) == 0 ? 1 : 0;
    }
}
