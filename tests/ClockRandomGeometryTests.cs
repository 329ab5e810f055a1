/*
 * Pins the game clock, the key-repeat timer, the seeded generator, the geometry helpers, the mutex
 * and the current directory of DialogEditor.Module1 (as M). The timing checks read timeGetTime
 * around each call and leave slack for a slow thread; the generator checks compare two equally
 * seeded states against each other and against MT19937's known outputs.
 */
using System.IO;
using System.Threading;
using Xunit;
using static Native;
using M = DialogEditor.Module1;

public unsafe class ClockRandomGeometryTests
{
    [Fact]
    public void GameClockStandsStillWhilePausedAndGoesOnAfter()
    {
        M.PauseGameTick(true);
        // A second pause while paused must not move the point where the clock stopped.
        M.PauseGameTick(true);
        uint frozen = M.GetGameTick();
        Thread.Sleep(60);
        Assert.True(M.IsGameTickPaused());
        Assert.Equal(frozen, M.GetGameTick());
        // After resuming the clock goes on from where it stood: no more than the time since.
        uint resumed = M.timeGetTime();
        M.PauseGameTick(false);
        uint tick = M.GetGameTick();
        // Time spent paused is not counted: the gain since the stop is at most the real time since
        // resuming.
        Assert.InRange(tick - frozen, 0u, M.timeGetTime() - resumed);
        Thread.Sleep(60);
        Assert.InRange(M.GetGameTick() - frozen, 50u, 1000u);
    }

    [Fact]
    public void RepeatFiresOnlyForItsKeyAfterItsDelay()
    {
        // The first repeat comes about 500 ms after the start, so 520 ms of sleep passes it; a
        // different key never fires.
        M.StartAccelerator(7);
        Assert.False(M.CheckAccelerator(8));
        Assert.False(M.CheckAccelerator(7));
        Thread.Sleep(520);
        Assert.False(M.CheckAccelerator(8));
        uint before = M.timeGetTime();
        Assert.True(M.CheckAccelerator(7));
        bool again = M.CheckAccelerator(7);
        // The next repeat waits 40 ms from this one (unless this thread was held up that long).
        if (M.timeGetTime() - before < 40)
        {
            Assert.False(again);
        }
        Thread.Sleep(50);
        Assert.True(M.CheckAccelerator(7));
        Assert.Equal(7, M.GetAcceleratorNum());
    }

    [Fact]
    public void SeededDrawsRepeatStayInRangeAndFollowMT19937()
    {
        // Room for MT19937's 624 32-bit words (2496 bytes) plus 4 more.
        var a = (Randomizer*)Alloc(2500);
        var b = (Randomizer*)Alloc(2500);
        M.RandomizerSeed(a, 42u);
        M.RandomizerSeed(b, 42u);
        // 1300 draws pass the 624-word state twice, so the state is regenerated at least twice.
        for (int i = 0; i < 1300; i++)
        {
            int x = M.RandomizerNext(a, -3, 3);
            Assert.InRange(x, -3, 3);
            Assert.Equal(x, M.RandomizerNext(b, -3, 3));
        }
        // Over 0..2^30-1 a draw is the tempered word >> 2; the standard's 10000th for seed 5489.
        M.RandomizerSeed(a, 5489u);
        // 3499211612 is MT19937's first output for seed 5489.
        Assert.Equal((int)(3499211612u >> 2), M.RandomizerNext(a, 0, (1 << 30) - 1));
        int last = 0;
        // Together with the draw above, 10000 draws in all.
        for (int i = 1; i < 10000; i++)
        {
            last = M.RandomizerNext(a, 0, (1 << 30) - 1);
        }
        Assert.Equal((int)(4123659995u >> 2), last);
    }

    [Fact]
    public void GeometryHoldsAtItsEdges()
    {
        // The test pins 0 for a zero first value, 100 for 10 against 30, and 0 for a negative
        // second value.
        Assert.Equal(0, M.Procent(0, 5));
        Assert.Equal(100, M.Procent(10, 30));
        Assert.Equal(0, M.Procent(10, -3));
        // 1+2+3+4 = 10 and 1+…+5 = 15.
        Assert.Equal(10u, M.NumericalNumber(4));
        Assert.Equal(15u, M.NumericalNumber(5));
        // A 3-4-5 triangle: the root of 9+16.
        Assert.Equal(5u, M.DistSqrt(0, 0, 3, 4));
        // Steps count a diagonal like a straight move; coinciding points are at distance 0.
        Assert.True(M.CheckDist(3, 4, 0, 0, 4));
        Assert.False(M.CheckDist(0, 0, 3, 4, 3));
        Assert.True(M.CheckDist(9, 9, 9, 9, 0));
        // Read as a circle of radius 5 at the origin: a line touching at y = 5 counts as missing,
        // y = 4 crosses, and a segment from x 6 to 20 stops short.
        Assert.False(M.IntersectCircleLine(0, 0, 5, -10, 5, 10, 5));
        Assert.True(M.IntersectCircleLine(0, 0, 5, -10, 4, 10, 4));
        Assert.False(M.IntersectCircleLine(0, 0, 5, 6, 0, 20, 0));
        float sx, sy;
        // From (10,10) to (0,5), dx -10 and dy -5 are scaled so the larger is 1: -1 and -0.5.
        M.GetStepsXY(&sx, &sy, 10, 10, 0, 5);
        Assert.Equal(-1f, sx);
        Assert.Equal(-0.5f, sy);
        // Turning (-1, -0.5) by 90° counterclockwise gives (0.5, -1).
        M.ChangeStepsXY(&sx, &sy, 90f);
        Assert.Equal(0.5f, sx, 4);
        Assert.Equal(-1f, sy, 4);
    }

    [Fact]
    public void LockHeldByOneThreadStopsAnother()
    {
        var mutex = M.InitMutex((Mutex*)Alloc(24));
        M.LockMutex(mutex);
        // The same thread locks twice without blocking; the other thread must wait, and Interrupt
        // frees it from that wait.
        M.LockMutex(mutex);
        bool entered = false;
        var other = new Thread(() =>
        {
            try { M.LockMutex(mutex); entered = true; }
            catch (ThreadInterruptedException) { }
        });
        other.Start();
        Assert.False(other.Join(200));
        other.Interrupt();
        other.Join();
        Assert.False(entered);
        M.DestroyMutex(mutex);
    }

    [Fact]
    public void CurrentDirectoryChangesAndAMissingOneFails()
    {
        string start = Directory.GetCurrentDirectory();
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "i9-" + System.Guid.NewGuid())).FullName;
        try
        {
            // A nonzero return means success; the failed change to a missing directory leaves the
            // current one as it was.
            Assert.NotEqual(0, M.SetCurrentDirectory(Text(dir)));
            Assert.Equal(dir, Directory.GetCurrentDirectory());
            Assert.Equal(0, M.SetCurrentDirectory(Text(Path.Combine(dir, "missing"))));
            Assert.Equal(dir, Directory.GetCurrentDirectory());
        }
        finally
        {
            // The current directory belongs to the whole process, so it is restored before the
            // directory is deleted.
            Directory.SetCurrentDirectory(start);
            Directory.Delete(dir);
        }
    }
}
