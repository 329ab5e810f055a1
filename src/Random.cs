// The Mersenne Twister (MT19937) behind RandomizerNext: 624 state words at +0, the read index at
// +2496.
internal partial class Module1
{
    /// <summary>
    /// Regenerates all 624 words: each takes the top bit of itself and the low 31 bits of the next,
    /// shifted right and xored with the word 397 ahead, plus the matrix constant when the low bit
    /// was set. The index goes back to 0.
    /// </summary>
    internal unsafe static void RandomizerGenerate(Randomizer* c)
    {
        System.UInt32* mt = (System.UInt32*)c;
        System.UInt32 y;
        for (int i = 0; i < 624; i++)
        {
            y = (mt[i] & 2147483648u) | (mt[(i + 1) % 624] & 2147483647u);
            mt[i] = mt[(i + 397) % 624] ^ y >> 1 ^ ((y & 1) != 0 ? 2567483615u : 0u);
        }
        *(int*)((byte*)c + 2496) = 0;
    }

    /// <summary>
    /// The standard MT19937 seeding; the index is left at 624, so the first RandomizerNext
    /// regenerates.
    /// </summary>
    internal unsafe static void RandomizerSeed(Randomizer* c, System.UInt32 _Seed)
    {
        System.UInt32* mt = (System.UInt32*)c;
        mt[0] = _Seed;
        for (System.UInt32 i = 1; i < 624; i++)
        {
            mt[i] = 1812433253u * (mt[i - 1] ^ mt[i - 1] >> 30) + i;
        }
        *(int*)((byte*)c + 2496) = 624;
    }
}
