// The module's global teardown.
internal partial class Module1
{
    // The module's global ArrayOwner (a byte array holder: +0 the array, freed by
    // DestroyArrayOwner). Zero until set, so its initializer InitializeGlobalByteArray only registers
    // its destructor DestroyGlobalByteArray.
    internal static unsafe byte* GlobalByteArray;

    internal static unsafe void DestroyGlobalByteArray()
    {
        fixed (byte** holder = &GlobalByteArray)
        {
            DestroyArrayOwner((ArrayOwner*)holder);
        }
    }
}
