using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Corrupted;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Corrupted.Tests
{
    /// <summary>
    /// Runs Game1 frame by frame as the program does, on a fresh data folder, with Player One on the
    /// keyboard stand-in. Guide answers come from the text given to Console.SetIn.
    /// </summary>
    internal class GameRunner : IDisposable
    {
        public Game1 game1;
        public string dataFolder;
        private static readonly MethodInfo setKeys =
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static);

        public GameRunner(bool trial = true, string guideAnswers = "", string dataFolder = null)
        {
            this.dataFolder = dataFolder ?? Directory.CreateTempSubdirectory("corrupted-").FullName;
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", this.dataFolder);
            Console.SetIn(new StringReader(guideAnswers));
            Guide.isTrialMode = trial;
            Gamer.SignedInGamers.Clear();
            Game1.gameData = null;
            Game1.storageDevice = null;
            Game1.storageContainer = null;
            game1 = new Game1();
            Frames(1);
        }

        public List<GameState> States { get { return game1.gameStates; } }

        public T Top<T>() where T : GameState
        {
            return game1.gameStates.OfType<T>().LastOrDefault();
        }

        public void Frames(int count, params Keys[] held)
        {
            for (int i = 0; i < count; i++)
            {
                setKeys.Invoke(null, new object[] { new List<Keys>(held) });
                game1.RunOneFrame();
            }
        }

        /// <summary>
        /// A press: one frame down, one frame up (presses count on release).
        /// </summary>
        public void Press(Keys key)
        {
            Frames(1, key);
            Frames(1);
        }

        /// <summary>
        /// Steps until the condition holds, failing after the given number of frames.
        /// </summary>
        public void Until(Func<bool> condition, int frames = 600)
        {
            for (int i = 0; i < frames && !condition(); i++)
                Frames(1);
            Assert.True(condition(), "condition not reached in " + frames + " frames");
        }

        /// <summary>
        /// From Logo through Title to the Main Menu with its options loaded.
        /// </summary>
        public MainMenu ToMainMenu()
        {
            Press(Keys.A);
            Press(Keys.A);
            Until(() => Top<MainMenu>() != null && Game1.gameData != null);
            return Top<MainMenu>();
        }

        public void Dispose()
        {
            game1.Dispose();
            Guide.isTrialMode = true;
        }
    }
}
