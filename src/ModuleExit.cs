// The module's global teardown.
internal partial class Module1
{
    // The module's global kv (a byte array holder: +0 the array, freed by cgw). Zero until set, so
    // its initializer cgo only registers its destructor cgp.
    internal static unsafe byte* GlobalByteArray;

    internal static unsafe void cgp()
    {
        fixed (byte** holder = &GlobalByteArray)
        {
            cgw((kv*)holder);
        }
    }
}
