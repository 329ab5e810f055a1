using System.Text;
using Xunit;

public unsafe class CStringTests
{
    [Fact]
    public void PointerIs32Bit()
    {
        Assert.Equal(4, sizeof(void*));
    }
}
