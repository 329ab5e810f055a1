namespace DialogEditor
{
    internal partial class Module1
    {
        // The game clock: paused flag, the moment of the pause and the total time spent paused.
        internal static bool GameTickPaused;
        internal static uint LastGameTick;
        internal static uint SkipGameTick;

        // Key repeat: the key armed by StartAccelerator, its last hit and the delay to the next.
        internal static int AcceleratorNum;
        internal static uint AcceleratorLastTick;
        internal static uint AcceleratorAccelerate;
    }
}
