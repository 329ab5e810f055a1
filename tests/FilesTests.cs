/*
 * Tests the module's file, archive, shared memory and logger routines on Linux. Descriptors and
 * streams from libc (open, pipe2, shm_open, fopen) are passed where the module takes handles, and
 * entries are packed with zlib's compress. OpenEntry lays out a packed entry the way the module's
 * reader expects, so reads, rewinds and failures can be checked against known bytes.
 */
using System.IO;
using System.Runtime.InteropServices;
using Xunit;
using static Native;

public unsafe class FilesTests
{
    [DllImport("libc")] static extern int open(string path, int flags);
    [DllImport("libc")] static extern int pipe2(int* fds, int flags);
    [DllImport("libc")] static extern int shm_open(string name, int flags, uint mode);
    [DllImport("libc")] static extern int shm_unlink(string name);
    [DllImport("libc")] static extern int pwrite(int fd, void* buf, uint count, int offset);
    [DllImport("libc")] static extern uint fopen(string path, string mode);
    [DllImport("libc")] static extern int fputs(string text, uint stream);
    [DllImport("libz.so.1")] static extern int compress(byte* dest, uint* destLength, byte* source, uint sourceLength);

    static int OpenWritten(byte[] bytes)
    {
        // The file is opened read-only and its path deleted at once; the open descriptor keeps the
        // data readable.
        string path = Path.GetTempFileName();
        File.WriteAllBytes(path, bytes);
        int fd = open(path, 0);
        File.Delete(path);
        return fd;
    }

    // A packed entry as its opener would leave it: +4 handle at the entry's start, +8 start,
    // +12 unpacked size, +24 packed size, +32 the stream after inflateInit; 88 bytes.
    static byte* OpenEntry(byte[] packed, int unpacked)
    {
        // The entry starts at offset 100 and has 50 more bytes after it, so a read that went past
        // the entry's packed size would find data.
        var file = new byte[100 + packed.Length + 50];
        packed.CopyTo(file, 100);
        byte* c = Alloc(88);
        *(int*)(c + 4) = OpenWritten(file);
        *(int*)(c + 8) = 100;
        *(int*)(c + 12) = unpacked;
        *(int*)(c + 24) = packed.Length;
        Module1.FileSetPointer(*(void**)(c + 4), 100, 0);
        // The version text and stream size are passed as zlib's inflateInit macro passes them.
        Assert.Equal(0, Module1.inflateInit_((z_stream_s*)(c + 32), Text("1.2.13"), 56));
        return c;
    }

    static byte[] Pack(byte[] data)
    {
        // The destination has 100 bytes of slack; compress writes the real packed length back, and
        // the array is cut to it.
        var packed = new byte[data.Length + 100];
        uint length = (uint)packed.Length;
        fixed (byte* d = packed, s = data) compress(d, &length, s, (uint)data.Length);
        System.Array.Resize(ref packed, (int)length);
        return packed;
    }

    [Fact]
    public void FileCloseAndFileFindCloseCloseTheirHandles()
    {
        int* a = stackalloc int[2], b = stackalloc int[2];
        // Both pipes are non-blocking, so a read never waits.
        pipe2(a, 0x800);
        pipe2(b, 0x800);
        Module1.FileClose((void*)a[1]);
        Module1.FileFindClose((void*)b[1]);
        uint read = 9;
        // With the write ends closed the non-blocking reads see the end, not "would block".
        Assert.True(Module1.FileRead(a[0], (uint)Alloc(4), 4, &read));
        Assert.Equal(0u, read);
        // The second pipe also reads its end, which shows that FileFindClose closed b[1].
        Assert.True(Module1.FileRead(b[0], (uint)Alloc(4), 4, &read));
    }

    [Fact]
    public void ChkTellsWhereThePlainFileStandsFromItsStart()
    {
        // A plain file record holds its handle at +4, its start at +8 (30) and its size at +12
        // (70).
        byte* c = Alloc(16);
        *(int*)(c + 4) = OpenWritten(new byte[100]);
        *(int*)(c + 8) = 30;
        *(int*)(c + 12) = 70;
        Assert.True(Module1.FileSetPointer(*(void**)(c + 4), 75, 0));
        Assert.True(Module1.FileSetPointer(*(void**)(c + 4), -5, 1));
        // The pointer goes to 75, then 5 back to 70, and GetPos subtracts the start: 70 - 30 = 40.
        Assert.Equal(40, Module1.PlainFileGetPos((CPlainFile*)c));
        Assert.Equal(70, Module1.FileGetSize((CFile*)c));
        // Moving 200 back from 70 would land before the file, so the move fails.
        Assert.False(Module1.FileSetPointer(*(void**)(c + 4), -200, 1));
    }

    [Fact]
    public void PackedEntryReadsInPiecesAndRewinds()
    {
        var data = new byte[6000];
        var random = new System.Random(8);
        // The fixed seed keeps the data the same on every run.
        for (int i = 0; i < data.Length; i++) data[i] = (byte)('a' + random.Next(5));
        byte* c = OpenEntry(Pack(data), data.Length);
        byte* buf = Alloc(6000);
        int total = 0, read;
        do
        {
            // Reading 700 bytes at a time takes 8 full reads and one of 400, and then a read of 0
            // ends the loop.
            Assert.Equal(1, Module1.PackedFileRead((C_Z_PackedFile*)c, buf + total, 700, &read));
            total += read;
        }
        while (read != 0);
        Assert.Equal(data, Bytes(buf, total));
        Assert.Equal(6000, Module1.PackedFileGetPos((CPackedFile*)c));

        Module1.PackedFileRewind((C_Z_PackedFile*)c);
        Assert.Equal(0, Module1.PackedFileGetPos((CPackedFile*)c));
        Assert.Equal(1, Module1.PackedFileRead((C_Z_PackedFile*)c, buf, 6000, &read));
        Assert.Equal(data, Bytes(buf, read));
    }

    static byte[] Bytes(byte* p, int n)
    {
        var bytes = new byte[n];
        Marshal.Copy((System.IntPtr)p, bytes, 0, n);
        return bytes;
    }

    [Fact]
    public void CorruptPackedEntryReportsFailure()
    {
        byte[] packed = Pack(new byte[3000]);
        // Flipping the first byte spoils the zlib header, so inflation fails.
        packed[0] ^= 0xFF;
        byte* c = OpenEntry(packed, 3000);
        int read = 7;
        Assert.Equal(0, Module1.PackedFileRead((C_Z_PackedFile*)c, null, 100, &read));
        // A null buffer is refused, and the read count is left at 7.
        Assert.Equal(7, read);
        Assert.Equal(0, Module1.PackedFileRead((C_Z_PackedFile*)c, Alloc(100), 100, &read));
        // An entry whose size stops short of its stream's checksum: the read keeps within the
        // entry (the file goes on with the checksum), so the stream never ends.
        packed = Pack(new byte[3000]);
        c = OpenEntry(packed, 3000);
        *(int*)(c + 24) -= 4;
        Assert.Equal(0, Module1.PackedFileRead((C_Z_PackedFile*)c, Alloc(4000), 4000, &read));
        // The read still reports all 3000 unpacked bytes but returns 0.
        Assert.Equal(3000, read);
    }

    [Fact]
    public void FindIndexFindsTheBlockHoldingAPosition()
    {
        // Blocks 0..2 start at 0, 100 and 250; the last ends at 400. The word after the table
        // is not an entry: a position past the end must not reach it.
        int* blocks = (int*)Alloc(40);
        // Each block is two ints with its start in the first, and a block ends where the next one
        // starts. Block 2 ends at blocks[6] = 400.
        blocks[2] = 100;
        blocks[4] = 250;
        blocks[6] = 400;
        blocks[8] = 1000;
        Assert.Equal(0, Module1.findIndex(0, (block*)blocks, 3));
        Assert.Equal(1, Module1.findIndex(120, (block*)blocks, 3));
        // 399 lies in block 2, but 400 is at the end and -1 lies before the start, so both give
        // -1.
        Assert.Equal(2, Module1.findIndex(399, (block*)blocks, 3));
        Assert.Equal(-1, Module1.findIndex(400, (block*)blocks, 3));
        Assert.Equal(-1, Module1.findIndex(-1, (block*)blocks, 3));
    }

    [Fact]
    public void ArchivesGiveTheirNameAndTheTimesAsked()
    {
        // Both archive kinds keep their name at +20 and three times at +56, +64 and +72. A null
        // pointer skips a time.
        byte* c = Alloc(80);
        *(ulong*)(c + 56) = 1;
        *(ulong*)(c + 64) = 2;
        *(ulong*)(c + 72) = 3;
        Assert.True(Module1.DatFileName((FalloutDatFile*)c) == c + 20 && Module1.ZipFileName((ZipFile*)c) == c + 20);
        ulong create = 0, write = 0;
        Module1.DatFileGetTime((FalloutDatFile*)c, &create, null, &write);
        Assert.Equal(1ul, create);
        Assert.Equal(3ul, write);
        // The second time pointer receives the value at +64.
        Module1.ZipFileGetTime((ZipFile*)c, null, &create, null);
        Assert.Equal(2ul, create);
    }

    // Shared memory as the other process makes it: its data at +0, at +4 the mutex it shares.
    static int SharedMemory(uint data, int* mutex)
    {
        // A fresh name keeps runs apart. It is unlinked once both descriptors are open, and the
        // open descriptors keep the object alive.
        string name = "/files-tests-" + System.Guid.NewGuid().ToString("N");
        int map = shm_open(name, 0x42, 0x180);
        *mutex = shm_open(name, 2, 0);
        shm_unlink(name);
        // The mapping's data word sits at +0 and the mutex descriptor at +4.
        uint* words = stackalloc uint[] { data, (uint)*mutex };
        pwrite(map, words, 8, 0);
        return map;
    }

    [Fact]
    public void SharedMemoryIsAttachedRefreshedAndLetGo()
    {
        int mutex;
        int map = SharedMemory(0x11223344, &mutex);
        byte* c = Alloc(16);
        // Attaching stores the mutex at +4 and the map at +8, and copies the data word into +12.
        Assert.True(Module1.InterprocessAttach((InterprocessData*)c, (void*)map));
        Assert.Equal(mutex, *(int*)(c + 4));
        Assert.Equal(0x11223344u, *(uint*)(c + 12));
        uint data = 0x55667788;
        pwrite(map, &data, 4, 0);
        // A refresh copies the current data word into +12 again.
        Assert.True(Module1.InterprocessRefresh((InterprocessData*)c));
        Assert.Equal(data, *(uint*)(c + 12));
        Module1.InterprocessClose((InterprocessData*)c);
        // Closing clears the map and the data copy.
        Assert.Equal(0, *(int*)(c + 8));
        Assert.Equal(0, *(int*)(c + 12));
    }

    [Fact]
    public void SharedMemoryIsRefusedWithoutMapMutexOrView()
    {
        byte* c = Alloc(16);
        Assert.False(Module1.InterprocessAttach((InterprocessData*)c, null));
        int mutex;
        int map = SharedMemory(5, &mutex);
        *(uint*)(c + 12) = 9;
        uint zero = 0;
        // Zeroing the mutex word makes the attach fail. The map handle is still kept at +8, and
        // the data copy is cleared.
        pwrite(map, &zero, 4, 4);
        Assert.False(Module1.InterprocessAttach((InterprocessData*)c, (void*)map));
        Assert.Equal(map, *(int*)(c + 8));
        Assert.Equal(0, *(int*)(c + 12));
        *(int*)(c + 4) = -1;
        Assert.False(Module1.InterprocessRefresh((InterprocessData*)c));
        *(int*)(c + 4) = mutex;
        *(int*)(c + 8) = -1;
        Assert.False(Module1.InterprocessRefresh((InterprocessData*)c));
        Assert.Equal(0, *(int*)(c + 12));
    }

    [Fact]
    public void DeletingALoggerClosesItsFile()
    {
        string path = Path.GetTempFileName();
        byte* c = Alloc(4);
        *(uint*)c = fopen(path, "w");
        fputs("logged", *(uint*)c);
        DialogEditor.Module1.DeleteFileLogger((FileLogger*)c, 0);
        Assert.Equal(0u, *(uint*)c);
        Assert.Equal("logged", File.ReadAllText(path));
        File.Delete(path);
    }
}
