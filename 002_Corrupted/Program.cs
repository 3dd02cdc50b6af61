using System;

namespace Corrupted
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. An exception out of the game shows the crash screen.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                using (Game1 game = new Game1())
                {
                    game.Run();
                }
            }
            catch (Exception e)
            {
                using (CrashDebugGame game = new CrashDebugGame(e))
                {
                    game.Run();
                }
            }
        }
    }
}
