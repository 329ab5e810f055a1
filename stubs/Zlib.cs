// zlib (libz.so.1) as the module links it: the z_stream in its 32-bit layout and the calls, real.
using System.Runtime.InteropServices;

// zlib's z_stream on a 32-bit system: 56 bytes (C_Z_PackedFile holds one at +32).
internal unsafe struct z_stream_s
{
    internal byte* next_in;
    internal uint avail_in;
    internal uint total_in;
    internal byte* next_out;
    internal uint avail_out;
    internal uint total_out;
    internal sbyte* msg;
    internal void* state;
    internal void* zalloc;
    internal void* zfree;
    internal void* opaque;
    internal int data_type;
    internal uint adler;
    internal uint reserved;
}

internal partial class Module1
{
    [DllImport("libz.so.1")]
    internal static extern unsafe int inflate(z_stream_s* strm, int flush);

    [DllImport("libz.so.1")]
    internal static extern unsafe int inflateReset(z_stream_s* strm);

    // inflateInit(strm): what opens a packed entry must run it on the stream, but no opener is in
    // the files; zlib's own format (windowBits 15) is assumed, nothing in the files says otherwise.
    [DllImport("libz.so.1")]
    internal static extern unsafe int inflateInit_(z_stream_s* strm, sbyte* version, int stream_size);
}
