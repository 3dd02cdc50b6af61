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
                // Not disposed before the crash screen: MonoGame ends its window system when a game
                // is disposed, and a second game started after that crashes the process.
                Game1 game = new Game1();
                game.Run();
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
