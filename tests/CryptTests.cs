using Xunit;
using static Native;

public unsafe class CryptTests
{
    [Fact]
    public void ChecksumOneShotEqualsPiecewise()
    {
        CryptManager* crypt = Module1.cgf((CryptManager*)Alloc(1024));
        Assert.Equal(0xEDB88320u, ((uint*)crypt)[128]);
        byte* data = (byte*)Text("dialog checksum");
        uint whole = Module1.cgg(crypt, data, 15);
        uint piece = 0;
        Module1.cgg(crypt, data, 6, &piece);
        Module1.cgg(crypt, data + 6, 9, &piece);
        Assert.Equal(whole, piece);
        Assert.NotEqual(whole, Module1.cgg(crypt, data, 14));
        Assert.Equal(0u, Module1.cgg(crypt, data, 0));
        byte one = 0;
        Assert.Equal(0xD202EF8Du, Module1.cgg(crypt, &one, 1));
        Assert.Equal(97u + 98u + 99u, Module1.cgh(crypt, (byte*)Text("abc"), 3));
    }

    [Fact]
    public void XorRoundTripAndBiasedXor()
    {
        sbyte* data = Text("secret text");
        sbyte* key = Text("k3y");
        Module1.cgi(null, data, 11, key, 3);
        Assert.Equal((sbyte)('s' ^ 'k'), data[0]);
        Assert.Equal((sbyte)('r' ^ 'k'), data[3]);
        Module1.cgi(null, data, 11, key, 3);
        Assert.Equal("secret text", Str(data));
        // cgj subtracts (5 + i) * i * 5 from byte i before the key xor, and keeps only results that
        // are printable or negative.
        sbyte* bytes = Text("AAA");
        bytes[2] = unchecked((sbyte)(65 + 70));
        Module1.cgj(null, bytes, 3, Text("\u0001"), 1);
        Assert.Equal((sbyte)('A' ^ 1), bytes[0]);
        Assert.Equal((sbyte)((65 - 30) ^ 1), bytes[1]);
        Assert.Equal((sbyte)('A' ^ 1), bytes[2]);
        sbyte* kept = Text("\u0005");
        Module1.cgj(null, kept, 1, Text("\u0001"), 1);
        Assert.Equal(5, kept[0]);
    }
}
