/*
 * Drives the game from the Main Menu through a GameRunner by simulated key presses, then checks
 * the state stack, private screen fields read by reflection, MediaPlayer state and files under the
 * runner's data folder. The helpers turn a menu position into Right or Down presses followed by
 * Enter, so they rely on each menu opening on its first item. Message boxes are answered from the
 * guideAnswers script, and their text is read by pointing Console.Out at a StringWriter, which
 * each such test puts back in a finally block. Option saving is checked across two runners that
 * share one data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Corrupted;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using MyDataTypes;
using Xunit;

namespace Corrupted.Tests
{
    /// <summary>
    /// Jobs 2-6 of JOBS.md: Options, Help, Credits, Quit and the trial walls, driven from the Main Menu.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Main Menu items left to right: Campaign, Arena, Options, Quit.
        /// </summary>
        private static void ChooseMainMenuItem(GameRunner run, int item)
        {
            // One Right per step from Campaign, so item 2 presses Right twice to reach Options
            // before Enter opens it.
            for (int i = 0; i < item; i++)
                run.Press(Keys.Right);
            run.Press(Keys.Enter);
        }

        /// <summary>
        /// Options rows top to bottom: SFX, Music, Difficulty, Credits, Help.
        /// </summary>
        private static void ChooseOptionsItem(GameRunner run, int item)
        {
            // Options is Main Menu item 2, so each call must start on the Main Menu and opens
            // Options before walking its rows.
            ChooseMainMenuItem(run, 2);
            for (int i = 0; i < item; i++)
                run.Press(Keys.Down);
            run.Press(Keys.Enter);
        }

        /// <summary>
        /// Reads a private instance field by name; if the field is renamed, GetField returns null
        /// and the call throws instead of returning a value.
        /// </summary>
        private static T Field<T>(object screen, string name)
        {
            return (T)screen.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
        }

        /// <summary>
        /// Whether Game.Run would end after this frame: Exit() from Update makes the platform's run loop stop
        /// (the Exiting event itself is raised only by Run, which the harness does not call).
        /// </summary>
        private static bool RunWouldEnd(Game game)
        {
            // Game keeps its platform object in a private Platform field, whose _isExiting counter
            // rises above zero once Exit has been asked for.
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            return (int)platform.GetType().GetField("_isExiting", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(platform) > 0;
        }

        [Fact]
        public void OptionsAreSavedOnBackAndAppliedOnTheNextStart()
        {
            // Declared outside the first runner so the second runner can open the same folder and
            // load the file the first one wrote.
            string folder;
            try
            {
                using (GameRunner run = new GameRunner())
                {
                    run.ToMainMenu();
                    ChooseMainMenuItem(run, 2);
                    Assert.NotNull(run.Top<Options>());
                    run.Press(Keys.Right);          // SFX 5 -> 6
                    run.Press(Keys.Down);
                    run.Press(Keys.Left);           // music 3 -> 2, heard at once
                    Assert.Equal(0.2f, MediaPlayer.Volume);
                    run.Press(Keys.Down);
                    run.Press(Keys.Right);          // difficulty first -> second
                    // B closes Options, and that is when the values are written; the Main Menu
                    // beneath must take input again.
                    run.Press(Keys.B);
                    Assert.Null(run.Top<Options>());
                    Assert.True(run.Top<MainMenu>().enableUpdateState);
                    folder = run.dataFolder;
                    GameData saved;
                    // Read back with the same XmlSerializer type, so SFX step 6 arrives as 0.6 and
                    // music step 2 as 0.2.
                    using (FileStream stream = File.OpenRead(Path.Combine(folder, "Corrupted", "AllPlayers", "OptionsData.xml")))
                        saved = (GameData)new XmlSerializer(typeof(GameData)).Deserialize(stream);
                    Assert.Equal(0.6f, saved.SFXVolume);
                    Assert.Equal(0.2f, saved.MusicVolume);
                    // Difficulty is stored as its int value; one Right from the first setting
                    // gives Normal.
                    Assert.Equal((int)Game1.Difficulty.Normal, saved.difficulty);
                }

                // Both values are static and outlive the first runner, so they are moved away from
                // the saved ones first; otherwise the second run's asserts could pass on leftovers
                // rather than on the loaded file.
                Game1.gameDifficulty = Game1.Difficulty.Easy;
                MediaPlayer.Volume = 1f;
                using (GameRunner run = new GameRunner(dataFolder: folder))
                {
                    run.ToMainMenu();
                    Assert.Equal(0.6f, run.game1.SFXVolume);
                    Assert.Equal(0.2f, run.game1.MusicVolume);
                    Assert.Equal(0.2f, MediaPlayer.Volume);
                    Assert.Equal(Game1.Difficulty.Normal, Game1.gameDifficulty);
                }
            }
            finally
            {
                // gameDifficulty is static and shared by later tests in the process, so it is
                // reset even when an assert fails.
                Game1.gameDifficulty = Game1.Difficulty.Easy;
            }
        }

        [Fact]
        public void HelpTopicsOpenAndCloseAndControlsLayoutReturnsToHelp()
        {
            using (GameRunner run = new GameRunner())
            {
                run.ToMainMenu();
                ChooseOptionsItem(run, 4);
                HelpScreen help = run.Top<HelpScreen>();
                Assert.NotNull(help);

                // The Help list opens on Controls Layout, which is pushed as its own screen and
                // stops Help's updates until B pops it.
                run.Press(Keys.Enter);              // Controls Layout
                Assert.IsType<Controls>(run.States.Last());
                Assert.False(help.enableUpdateState);
                run.Press(Keys.B);
                Assert.Null(run.Top<Controls>());
                Assert.True(help.enableUpdateState);

                HashSet<string> titles = new HashSet<string>();
                // Nine different titles show that each Down reached a new topic, so closing a
                // topic keeps the selection where it was.
                for (int topic = 1; topic < 10; topic++)
                {
                    run.Press(Keys.Down);
                    run.Press(Keys.Enter);
                    // A topic is drawn inside HelpScreen rather than as a new state, so its
                    // private ShowingText and Title fields are checked instead of the stack.
                    Assert.True(Field<bool>(help, "ShowingText"), "topic " + topic + " did not open");
                    titles.Add(Field<string>(help, "Title"));
                    run.Press(Keys.B);
                    Assert.False(Field<bool>(help, "ShowingText"), "topic " + topic + " did not close");
                    Assert.Same(help, run.States.Last());
                }
                Assert.Equal(9, titles.Count);

                // B on the topic list closes Help and turns both Update and Draw of Options back
                // on.
                run.Press(Keys.B);
                Assert.Null(run.Top<HelpScreen>());
                Options options = run.Top<Options>();
                Assert.True(options.enableUpdateState && options.enableDrawState);
            }
        }

        [Fact]
        public void CreditsScrollWithMusicAndAReturnsToOptions()
        {
            using (GameRunner run = new GameRunner())
            {
                run.ToMainMenu();
                ChooseOptionsItem(run, 3);
                Credits credits = run.Top<Credits>();
                Assert.NotNull(credits);
                // Credits lie over Options, which stops updating while the credits music plays.
                Assert.False(run.Top<Options>().enableUpdateState);
                Assert.Equal(MediaState.Playing, MediaPlayer.State);

                run.Frames(60);
                // After 60 frames the first line's y must be below the checked value, which shows
                // the text moving up the screen.
                Assert.True(Field<List<float>>(credits, "creditYLocation")[0] < 725 - 25);

                // A closes Credits, stops their music and gives input back to Options.
                run.Press(Keys.A);
                Assert.Null(run.Top<Credits>());
                Options options = run.Top<Options>();
                Assert.True(options.enableUpdateState && options.enableDrawState);
                Assert.Same(options, run.States.Last());
                Assert.Equal(MediaState.Stopped, MediaPlayer.State);
            }
        }

        [Fact]
        public void QuitInTrialShowsUpsellAndBThereExits()
        {
            using (GameRunner run = new GameRunner())
            {
                run.ToMainMenu();
                ChooseMainMenuItem(run, 3);
                // In trial, Quit swaps every screen for the Upsell, and the stack can be empty
                // meanwhile, so the wait allows up to 5 frames.
                run.Until(() => run.States.Count > 0, 5);
                Assert.IsType<Upsell>(Assert.Single(run.States));
                Assert.False(RunWouldEnd(run.game1));

                run.Press(Keys.B);
                Assert.Empty(run.States);
                // B on the Upsell empties the stack and calls Exit, which shows only in the
                // platform flag because Run is never called.
                Assert.True(RunWouldEnd(run.game1));
            }
        }

        [Fact]
        public void ArenaWallPurchaseEndsInCannotPurchaseBoxAndTheMenuWorksAgain()
        {
            TextWriter stdout = Console.Out;
            StringWriter shown = new StringWriter();
            Console.SetOut(shown);
            try
            {
                // The answers go to the two boxes in turn: "1" picks the button that tries a
                // purchase, and "0" closes the box that says it failed.
                using (GameRunner run = new GameRunner(guideAnswers: "1\n0\n"))
                {
                    run.ToMainMenu();
                    ChooseMainMenuItem(run, 1);
                    // asyncWait stays set while a box is pending, so both it and Guide must clear
                    // before the boxes count as done.
                    run.Until(() => !run.game1.asyncWait && !Guide.IsVisible);
                    Assert.Contains("Arena Mode Not Available", shown.ToString());
                    Assert.Contains("Not Able to Purchase", shown.ToString());
                    Assert.IsType<MainMenu>(Assert.Single(run.States));

                    run.Press(Keys.Right);          // Arena -> Options
                    run.Press(Keys.Enter);
                    Assert.NotNull(run.Top<Options>());
                }
            }
            finally
            {
                Console.SetOut(stdout);
            }
        }

        [Fact]
        public void ArenaWallBackOrCancelClearsAsyncWait()
        {
            // "Back to Main Menu" first, then a cancelled box (end of input).
            TextWriter stdout = Console.Out;
            StringWriter shown = new StringWriter();
            Console.SetOut(shown);
            try
            {
                using (GameRunner run = new GameRunner(guideAnswers: "0\n"))
                {
                    run.ToMainMenu();
                    run.Press(Keys.Right);          // Arena
                    // Two Enters on Arena must each show a box; if asyncWait were left set, the
                    // second Enter would open nothing and the count would stay at one.
                    for (int box = 1; box <= 2; box++)
                    {
                        run.Press(Keys.Enter);
                        run.Until(() => !run.game1.asyncWait && !Guide.IsVisible);
                        // Splitting on the title gives one more piece than there are occurrences,
                        // hence Length - 1.
                        Assert.Equal(box, shown.ToString().Split("Arena Mode Not Available").Length - 1);
                        Assert.IsType<MainMenu>(Assert.Single(run.States));
                    }
                    Assert.DoesNotContain("Not Able to Purchase", shown.ToString());
                }
            }
            finally
            {
                Console.SetOut(stdout);
            }
        }

        [Fact]
        public void UpsellPurchaseShowsCannotPurchaseBoxAndTheGameGoesOn()
        {
            TextWriter stdout = Console.Out;
            StringWriter shown = new StringWriter();
            Console.SetOut(shown);
            try
            {
                using (GameRunner run = new GameRunner(guideAnswers: "0\n"))
                {
                    run.ToMainMenu();
                    ChooseMainMenuItem(run, 3);
                    run.Until(() => run.Top<Upsell>() != null, 5);

                    // A on the Upsell tries the purchase, and the answer "0" closes the failure
                    // box that follows.
                    run.Press(Keys.A);
                    run.Until(() => !run.game1.asyncWait && !Guide.IsVisible);
                    Assert.Contains("Not Able to Purchase", shown.ToString());
                    Assert.IsType<MainMenu>(Assert.Single(run.States));

                    // The Upsell is gone: A on the Main Menu asks nothing, and Options opens.
                    run.Press(Keys.A);
                    run.Frames(2);
                    // Skip(1) leaves one piece per occurrence, so Single shows the second A opened
                    // no new box.
                    Assert.Single(shown.ToString().Split("Not Able to Purchase").Skip(1));
                    ChooseMainMenuItem(run, 2);
                    Assert.NotNull(run.Top<Options>());
                }
            }
            finally
            {
                Console.SetOut(stdout);
            }
        }
    }
}
