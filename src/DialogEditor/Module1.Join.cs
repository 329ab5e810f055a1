namespace DialogEditor
{
    // The two halves of one native module: this half calls the global one's members unqualified.
    internal partial class Module1 : global::Module1
    {
    }
}
