/*
 * Checks the module's checksum and xor routines. CryptManager is constructed into 1024 bytes of
 * table state; CryptCrc32 has a one-shot form and a form that carries a running value through a
 * pointer, so that pieces chain. The xor routines are called with a null object and a key that
 * repeats over the data.
 */
using Xunit;
using static Native;

public unsafe class CryptTests
{
    [Fact]
    public void ChecksumOneShotEqualsPiecewise()
    {
        CryptManager* crypt = Module1.ConstructCryptManager((CryptManager*)Alloc(1024));
        // Construction stores this fixed value at word 128 of the manager.
        Assert.Equal(0xEDB88320u, ((uint*)crypt)[128]);
        byte* data = (byte*)Text("dialog checksum");
        uint whole = Module1.CryptCrc32(crypt, data, 15);
        // The running value starts at 0. Feeding 6 bytes and then the remaining 9 must give the
        // same result as all 15 at once.
        uint piece = 0;
        Module1.CryptCrc32(crypt, data, 6, &piece);
        Module1.CryptCrc32(crypt, data + 6, 9, &piece);
        Assert.Equal(whole, piece);
        Assert.NotEqual(whole, Module1.CryptCrc32(crypt, data, 14));
        // A zero length gives 0.
        Assert.Equal(0u, Module1.CryptCrc32(crypt, data, 0));
        byte one = 0;
        Assert.Equal(0xD202EF8Du, Module1.CryptCrc32(crypt, &one, 1));
        // CryptChecksum adds the bytes: 97 + 98 + 99 = 294 for "abc".
        Assert.Equal(97u + 98u + 99u, Module1.CryptChecksum(crypt, (byte*)Text("abc"), 3));
    }

    [Fact]
    public void XorRoundTripAndBiasedXor()
    {
        sbyte* data = Text("secret text");
        sbyte* key = Text("k3y");
        // The 3-byte key repeats, so bytes 0 and 3 are both xored with 'k'. Running the same call
        // a second time restores the text.
        Module1.CryptXor(null, data, 11, key, 3);
        Assert.Equal((sbyte)('s' ^ 'k'), data[0]);
        Assert.Equal((sbyte)('r' ^ 'k'), data[3]);
        Module1.CryptXor(null, data, 11, key, 3);
        Assert.Equal("secret text", Str(data));
        // CryptXorText subtracts (5 + i) * i * 5 from byte i before the key xor, and keeps only
        // results that are printable or negative.
        sbyte* bytes = Text("AAA");
        // Byte 2 becomes 135, which is negative as a signed byte.
        bytes[2] = unchecked((sbyte)(65 + 70));
        Module1.CryptXorText(null, bytes, 3, Text("\u0001"), 1);
        Assert.Equal((sbyte)('A' ^ 1), bytes[0]);
        // For byte 0, 0 is taken off, giving 'A'. For byte 1, (5 + 1) * 1 * 5 = 30, so 65 - 30 =
        // 35 is printable and kept. For byte 2, 135 - 70 wraps to 65, so 'A' comes back. Each kept
        // byte is then xored with 1.
        Assert.Equal((sbyte)((65 - 30) ^ 1), bytes[1]);
        Assert.Equal((sbyte)('A' ^ 1), bytes[2]);
        sbyte* kept = Text("\u0005");
        // Byte 5 minus 0 is neither printable nor negative, so it is left untouched, without even
        // the key xor.
        Module1.CryptXorText(null, kept, 1, Text("\u0001"), 1);
        Assert.Equal(5, kept[0]);
    }
}
