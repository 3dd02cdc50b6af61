using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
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
        private static readonly MethodInfo runUiThreadQueue = typeof(Keyboard).Assembly
            .GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.NonPublic | BindingFlags.Static);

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
            // One update a frame, however slow the machine: a frame that comes late does not catch up.
            game1.MaxElapsedTime = game1.TargetElapsedTime;
            Frames(1);
        }

        public List<GameState> States { get { return game1.gameStates; } }

        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickAttachVirtual(int type, int axes, int buttons, int hats);
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickDetachVirtual(int deviceIndex);
        [DllImport("libSDL2-2.0.so.0")] private static extern IntPtr SDL_GameControllerOpen(int deviceIndex);
        [DllImport("libSDL2-2.0.so.0")] private static extern void SDL_GameControllerClose(IntPtr controller);
        [DllImport("libSDL2-2.0.so.0")] private static extern IntPtr SDL_GameControllerGetJoystick(IntPtr controller);
        [DllImport("libSDL2-2.0.so.0")] private static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport("libSDL2-2.0.so.0")] private static extern void SDL_GameControllerUpdate();
        private static readonly Buttons[] sdlButtons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, Buttons.Back, Buttons.BigButton,
            Buttons.Start, Buttons.LeftStick, Buttons.RightStick, Buttons.LeftShoulder, Buttons.RightShoulder,
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };
        private static readonly IDictionary monoGamePads = (IDictionary)typeof(Microsoft.Xna.Framework.Input.GamePad)
            .GetField("Gamepads", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        private int padTwoIndex = -1;
        private IntPtr padTwo;

        /// <summary>
        /// Player Two's pad, for the keyboard serves Player One only: the first call plugs an SDL virtual
        /// game controller into MonoGame's slot for PlayerIndex.Two, so the stand-in reads it as a connected
        /// pad. Each call holds the given buttons down until the next call.
        /// </summary>
        public void PadTwo(params Buttons[] held)
        {
            if (padTwo == IntPtr.Zero)
            {
                padTwoIndex = SDL_JoystickAttachVirtual(1, 6, 21, 0);
                padTwo = SDL_GameControllerOpen(padTwoIndex);
                object info = Activator.CreateInstance(typeof(Microsoft.Xna.Framework.Input.GamePad)
                    .GetNestedType("GamePadInfo", BindingFlags.NonPublic), true);
                info.GetType().GetField("Device").SetValue(info, padTwo);
                monoGamePads[1] = info;
            }
            for (int i = 0; i < sdlButtons.Length; i++)
                SDL_JoystickSetVirtualButton(SDL_GameControllerGetJoystick(padTwo), i, (byte)(held.Contains(sdlButtons[i]) ? 1 : 0));
            SDL_GameControllerUpdate();
        }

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
                // As the program's run loop does after each frame: content loaded on another thread
                // (Loading's worker) waits for this to create its textures on the game's thread.
                runUiThreadQueue.Invoke(null, null);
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

        /// <summary>
        /// From the Main Menu's entry at the given position (0 Campaign, 1 Arena) through Loading to SelectPlayer.
        /// </summary>
        public SelectPlayer ToSelectPlayer(int entry)
        {
            ToMainMenu();
            for (int i = 0; i < entry; i++)
                Press(Keys.Right);
            Press(Keys.Enter);
            Until(() => Top<SelectPlayer>() != null && Top<SelectPlayer>().enableUpdateState);
            Frames(2);
            return Top<SelectPlayer>();
        }

        /// <summary>
        /// Player One joins and signs in; returns once the pad's storage is open and its menu is built.
        /// </summary>
        public void JoinAndSignIn()
        {
            Press(Keys.Enter);
            Press(Keys.Enter);
            Until(() => Game1.PlayerStorageContainers[0] != null && !game1.asyncWait);
            Frames(2);
        }

        public void WaitForGuide()
        {
            Until(() => !Guide.IsVisible && !game1.asyncWait);
            Frames(2);
        }

        /// <summary>
        /// From the Main Menu's entry at the given position through player select: Player One joins, signs
        /// in, takes the first hero listed (or makes one from the Guide answer when none is saved), readies
        /// and starts.
        /// </summary>
        public void ThroughPlayerSelect(int entry)
        {
            ToSelectPlayer(entry);
            JoinAndSignIn();
            Press(Keys.Enter);
            WaitForGuide();
            Press(Keys.Enter);
            Press(Keys.Enter);
        }

        /// <summary>
        /// Players One..players come in with new heroes (as SelectPlayer's StartGame loads a chosen hero;
        /// the other slots are emptied), then the level asset (e.g. "Levels//level0//levelData") starts as
        /// LevelDetails and ArcadeModeSelect start it: every state removed and Loading building the GamePlay
        /// on its worker. Steps until the level runs and returns it.
        /// </summary>
        public GamePlay StartLevel(string levelAsset, int players = 1)
        {
            if (Game1.gameData == null)
                ToMainMenu();
            for (int i = 0; i < 4; i++)
            {
                game1.playerUnits[i] = new PlayerUnit((Microsoft.Xna.Framework.PlayerIndex)i, game1);
                if (i < players)
                {
                    game1.playerUnits[i].CreateNew("Player" + (i + 1), 0);
                    game1.playerUnits[i].Load(game1.playerUnits[i].playerData);
                }
            }
            MyDataTypes.LevelData levelData = game1.Content.Load<MyDataTypes.LevelData>(levelAsset);
            GamePlay previous = Top<GamePlay>();
            if (Microsoft.Xna.Framework.Media.MediaPlayer.GameHasControl)
                Microsoft.Xna.Framework.Media.MediaPlayer.Stop();
            game1.RemoveAllStates();
            game1.AddState(new Loading(game1, levelData, (sender, e) => game1.AddState(new GamePlay(game1, (MyDataTypes.LevelData)sender)),
                new Microsoft.Xna.Framework.GameTime()));
            return LevelLoaded(previous);
        }

        /// <summary>
        /// Steps until a GamePlay other than <paramref name="previous"/> has loaded and Loading has gone; returns it.
        /// </summary>
        public GamePlay LevelLoaded(GamePlay previous = null, int frames = 600)
        {
            Until(() => Top<GamePlay>() != null && Top<GamePlay>() != previous && Top<GamePlay>().FinishedLoading && Top<Loading>() == null, frames);
            return Top<GamePlay>();
        }

        public void Dispose()
        {
            if (padTwo != IntPtr.Zero)
            {
                monoGamePads.Remove(1);
                SDL_GameControllerClose(padTwo);
                SDL_JoystickDetachVirtual(padTwoIndex);
            }
            game1.Dispose();
            Guide.isTrialMode = true;
        }
    }
}
