using Xunit;
using static Native;
using M = DialogEditor.Module1;

public unsafe class CStringTests
{
    [Fact]
    public void TrimDropsSpacesAtBothEnds()
    {
        Assert.Equal("a b", Str(M.Trim(Text("  a b  "))));
    }
}
