internal partial class Module1
{
    /// <summary>
    /// The distance in steps: max(|dx|, |dy|). The files give no grid, so the measure follows
    /// GetStepsXY, which walks a line one unit a step along its longer axis; a diagonal step costs
    /// the same as a straight one. (Euclidean distance has its own function, DistSqrt.) (0,0) to
    /// (3,4) gives 4.
    /// </summary>
    internal static System.UInt32 DistGame(System.UInt16 x1, System.UInt16 y1, System.UInt16 x2, System.UInt16 y2)
    {
        int dx = System.Math.Abs(x2 - x1);
        int dy = System.Math.Abs(y2 - y1);
        return (System.UInt32)(dx > dy ? dx : dy);
    }
}
